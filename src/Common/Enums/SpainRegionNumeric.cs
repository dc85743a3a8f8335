/*
 * Maps the byte region code on Spanish-issued cards to an autonomous community, with accented
 * display names in Description attributes. Codes 1 to 17 are regions and 0 means no information.
 * Bytes 18 to 254 have no member.
 */
using System.ComponentModel;

namespace ZalroTo.CardReader.Core.Common.Enums;
/// <summary>Autonomous community region codes for Spanish card issues.</summary>
public enum SpainRegionNumeric : byte
{
    [Description("No information")]
    None = 0,
    [Description("Andalucía")] Andalucia = 1, 
    [Description("Aragón")] Aragon = 2, 
    [Description("Asturias")] Asturias = 3, 
    [Description("Cantabria")] Cantabria = 4, 
    [Description("Cataluña")] Cataluna = 5, 
    [Description("Castilla y León")] CastillaLeon = 6,
    [Description("Castilla-La Mancha")] CastillaLaMancha = 7,
    [Description("Comunidad Valenciana")] Valencia = 8, 
    [Description("Extremadura")] Extremadura = 9, 
    [Description("Galicia")] Galicia = 10,
    [Description("Islas Baleares")] Baleares = 11, 
    [Description("Islas Canarias")] Canarias = 12, 
    [Description("La Rioja")] LaRioja = 13, 
    [Description("Madrid")] Madrid = 14,
    [Description("Murcia")] Murcia = 15, 
    [Description("Navarra")] Navarra = 16, 
    [Description("País Vasco")] PaisVasco = 17,
    /// <summary>
    /// 255, the top byte value, stands apart from the region block.
    /// </summary>
    [Description("Unknown / Not applicable")] Unknown = 255
}
