/*
 * Card generation numbered from one; zero, the default, has no member.
 */
namespace ZalroTo.CardReader.Core.Common.Enums;

/// <summary>
/// Tachograph card generation.
/// </summary>
public enum RegionVersion
{
    Gen1 = 1,
    Gen2 = 2
}
