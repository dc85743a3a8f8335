/*
 * Bundles the four Gen2 event lists (border crossings, load/unload operations, load types and GNSS
 * places) into one record.
 */
namespace ZalroTo.CardReader.Core.Documents;

public record Gen2Section(
    IReadOnlyList<BorderCrossingItem> BorderCrossings,
    IReadOnlyList<LoadUnloadItem> LoadUnloadOps,
    IReadOnlyList<LoadTypeItem> LoadTypeEntries,
    IReadOnlyList<GnssPlaceItem> GnssPlaces)
{
    /// <summary>
    /// Starts every list empty rather than null, so a section without data can still be enumerated.
    /// </summary>
    public Gen2Section() : this(
        Array.Empty<BorderCrossingItem>(),
        Array.Empty<LoadUnloadItem>(),
        Array.Empty<LoadTypeItem>(),
        Array.Empty<GnssPlaceItem>()) { }
}
