using System;
using System.ComponentModel;
using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Helpers;

/// <summary>
/// Decodes the country/region pair that appears inside place records
/// into human-readable strings and ISO 3166-1 alpha-2 codes.
///
/// Country codes resolve through the <see cref="NationNumeric"/> table.
///
/// Region codes are only meaningful when the country is Spain, in which case
/// they resolve through <see cref="SpainRegionNumeric"/>;
/// any other country has no region table defined and the region byte must be
/// ignored by the caller.
/// </summary>
[Obsolete("Deprecated helper. Not used internally by the parser. Will be removed or replaced in v2.0.", false)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal static class PlaceDecoder
{
    /// <summary>Decodes the country byte to its full name, e.g. 28 -&gt; "Spain".</summary>
    public static string DecodeCountry(byte country)
        => !Enum.IsDefined(typeof(NationNumeric), country)
            ? $"Unknown (0x{country:X2})"
            : ((NationNumeric)country).ToDisplayName();

    /// <summary>Decodes the country byte to its ISO 3166-1 alpha-2 code, e.g. 28 -&gt; "ES".
    /// Returns an empty string for unknown country codes.</summary>
    public static string DecodeIso(byte country)
        => !Enum.IsDefined(typeof(NationNumeric), country)
            ? string.Empty
            : ((NationNumeric)country).ToIso();

    /// <summary>Decodes the (country, region) pair to a region name. Only Spain is
    /// modelled via <see cref="SpainRegionNumeric"/>. For any other country the region
    /// byte is undefined and we return "N/A".</summary>
    public static string DecodeRegion(byte country, byte region)
        => country != (byte)NationNumeric.Spain
            ? "N/A"
            : ((SpainRegionNumeric)region).ToDisplayName();
}
