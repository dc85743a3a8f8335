/*
 * Extension methods giving a SpainRegionNumeric its Description attribute text, or its member
 * name, and its raw byte.
 */
using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Helpers;

internal static class SpainRegionNumericExtensions
{
    public static string ToDisplayName(this SpainRegionNumeric region)
        => region.GetEnumDescription();

    public static byte ToByte(this SpainRegionNumeric region)
        => (byte)region;
}
