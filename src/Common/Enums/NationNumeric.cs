/*
 * Maps the one-byte nation code to a country, with display names held in Description attributes.
 * Codes 1 to 31 are countries in alphabetical order of their English names, and 0, 253, 254 and
 * 255 are special values. Bytes 32 to 252 have no member, so casting such a byte gives an unnamed
 * value.
 */
using System.ComponentModel;

namespace ZalroTo.CardReader.Core.Common.Enums;
/// <summary>
/// Nation numeric codes.
/// </summary>
[Description("No information")]
public enum NationNumeric : byte
{
    /// <summary>
    /// Unlike every other member, this one has no Description attribute of its own; the "No
    /// information" text sits on the enum type, so reading member attributes finds nothing for
    /// zero.
    /// </summary>
    NoInformation = 0,

    [Description("Austria")]
    Austria = 1,

    [Description("Belgium")]
    Belgium = 2,

    [Description("Bulgaria")]
    Bulgaria = 3,

    [Description("Cyprus")]
    Cyprus = 4,

    [Description("Czech Republic")]
    CzechRepublic = 5,

    [Description("Denmark")]
    Denmark = 6,

    [Description("Estonia")]
    Estonia = 7,

    [Description("Finland")]
    Finland = 8,

    [Description("France")]
    France = 9,

    [Description("Germany")]
    Germany = 10,

    [Description("Greece")]
    Greece = 11,

    [Description("Hungary")]
    Hungary = 12,

    [Description("Iceland")]
    Iceland = 13,

    [Description("Ireland")]
    Ireland = 14,

    [Description("Italy")]
    Italy = 15,

    [Description("Latvia")]
    Latvia = 16,

    [Description("Liechtenstein")]
    Liechtenstein = 17,

    [Description("Lithuania")]
    Lithuania = 18,

    [Description("Luxembourg")]
    Luxembourg = 19,

    [Description("Malta")]
    Malta = 20,

    [Description("Netherlands")]
    Netherlands = 21,

    [Description("Norway")]
    Norway = 22,

    [Description("Poland")]
    Poland = 23,

    [Description("Portugal")]
    Portugal = 24,

    [Description("Romania")]
    Romania = 25,

    [Description("Slovakia")]
    Slovakia = 26,

    [Description("Slovenia")]
    Slovenia = 27,

    [Description("Spain")]
    Spain = 28,

    [Description("Sweden")]
    Sweden = 29,

    [Description("Switzerland")]
    Switzerland = 30,

    [Description("United Kingdom")]
    UnitedKingdom = 31,

    /// <summary>
    /// The three special codes fill the top of the byte range, well apart from the country block.
    /// </summary>
    [Description("European Community")]
    EuropeanCommunity = 253,

    [Description("Reserved")]
    Reserved = 254,

    [Description("Rest of World")]
    RestOfWorld = 255
}
