/*
 * Turns country and Spanish region bytes into display names and ISO codes by casting them to
 * NationNumeric or SpainRegionNumeric and calling their extension methods.
 */
using System.ComponentModel;
using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Helpers;

[Obsolete("Legacy mapping class not used by current parser implementation. Use extension methods instead. Will be removed in v2.0.", false)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal static class MemberStateMap
{
    public static string GetRegionName(byte countryCode, byte regionCode)
    {
        // Regions resolve only for Spain; every other country gives an empty string, whatever the
        // region byte.
        if (countryCode != (byte)NationNumeric.Spain)
        {
            return string.Empty;
        }

        return ((SpainRegionNumeric)regionCode).ToDisplayName();
    }

    public static string GetName(byte code) => ((NationNumeric)code).ToDisplayName();

    public static string GetIso(byte code) => ((NationNumeric)code).ToIso();
}
