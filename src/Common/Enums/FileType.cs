/*
 * Splits file identifiers into two groups; zero has no member.
 */
namespace ZalroTo.CardReader.Core.Common.Enums;

/// <summary>
/// High-level file type (grouping) for a FID.
/// </summary>
public enum FileType
{
    DriverCardFile = 1,

    VehicleFile = 2
}
