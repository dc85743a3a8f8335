/*
 * Extension methods on NationNumeric that give a display name, a two-letter country code and the
 * raw byte. The display name comes from EnumHelper.GetEnumDescription, so it is the member's
 * Description attribute text or, without one, the member name. Callers such as MemberStateMap cast
 * a raw country byte to the enum first and then call these methods.
 */
using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Helpers;

internal static class NationNumericExtensions
{
    public static string ToDisplayName(this NationNumeric nation)
        => nation.GetEnumDescription();

    /// <summary>
    /// Members not listed here, including any value cast from an undefined byte, map to an empty
    /// string rather than throwing.
    /// </summary>
    public static string ToIso(this NationNumeric nation)
        => nation switch
        {
            NationNumeric.Austria => "AT",
            NationNumeric.Belgium => "BE",
            NationNumeric.Bulgaria => "BG",
            NationNumeric.Cyprus => "CY",
            NationNumeric.CzechRepublic => "CZ",
            NationNumeric.Denmark => "DK",
            NationNumeric.Estonia => "EE",
            NationNumeric.Finland => "FI",
            NationNumeric.France => "FR",
            NationNumeric.Germany => "DE",
            NationNumeric.Greece => "EL",
            NationNumeric.Hungary => "HU",
            NationNumeric.Iceland => "IS",
            NationNumeric.Ireland => "IE",
            NationNumeric.Italy => "IT",
            NationNumeric.Latvia => "LV",
            NationNumeric.Liechtenstein => "LI",
            NationNumeric.Lithuania => "LT",
            NationNumeric.Luxembourg => "LU",
            NationNumeric.Malta => "MT",
            NationNumeric.Netherlands => "NL",
            NationNumeric.Norway => "NO",
            NationNumeric.Poland => "PL",
            NationNumeric.Portugal => "PT",
            NationNumeric.Romania => "RO",
            NationNumeric.Slovakia => "SK",
            NationNumeric.Slovenia => "SI",
            NationNumeric.Spain => "ES",
            NationNumeric.Sweden => "SE",
            NationNumeric.Switzerland => "CH",
            NationNumeric.UnitedKingdom => "GB",
            _ => string.Empty
        };

    /// <summary>
    /// Reverses the byte-to-enum cast that callers such as MemberStateMap.GetIso make.
    /// </summary>
    public static byte ToByte(this NationNumeric nation)
        => (byte)nation;
}
