using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions;

public class GNSSPlaces : ElementaryRegion
{
    private readonly List<GnssPlaceRecord> _records = new();

    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="reader"></param>
    public GNSSPlaces(CustomBinaryReader reader)
        : base(reader)
    {
    }

    /// <summary>
    ///     Newest record index
    /// </summary>
    internal uint NewestRecordIndex { get; private set; }

    /// <summary>Parsed GNSS records, ordered by TimeStampUtc (read-only view).</summary>
    internal IReadOnlyList<GnssPlaceRecord> Records =>
        _records.OrderBy(x => x.TimeStampUtc).ToList().AsReadOnly();

    /// <summary>
    ///     Internal method to process data
    /// </summary>
    /// <param name="reader"></param>
    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        int cap = GlobalHints.NumberOfGNSSRecords ?? 0;
        // Newest index first
        try { NewestRecordIndex = reader.ReadUInt16MsbFirst(); } catch { return; }

        _records.Clear();
        for (int i = 0; i < cap; i++)
        {
            try
            {
                DateTime utc = reader.ReadTimeReal();
                DateTime gpsFix = reader.ReadTimeReal();
                GPSCoordinate coords = reader.ReadGPS();
                uint odo = reader.ReadUInt24MsbFirst();
                _records.Add(new GnssPlaceRecord(utc, gpsFix, coords, odo));
            }
            catch { break; }
        }

        // Normalize newest index to modulo of capacity
        if (cap > 0 && NewestRecordIndex >= cap)
        {
            Diagnostics?.Warn(GetType().Name, "NewestRecordIndex", 0, $"NewestRecordIndex {NewestRecordIndex} >= capacity {cap}; normalizing with modulo");
            NewestRecordIndex = (uint)(NewestRecordIndex % Math.Max(1, cap));
        }
    }

    /// <summary>
    /// Iterates records in newest-first order starting from NewestRecordIndex, wrapping modulo count.
    /// </summary>
    internal IEnumerable<GnssPlaceRecord> EnumerateNewestFirst()
    {
        if (_records.Count == 0) yield break;
        int idx = (int)(NewestRecordIndex % _records.Count);
        for (int i = 0; i < _records.Count; i++)
        {
            yield return _records[idx];
            idx = (idx - 1 + _records.Count) % _records.Count;
        }
    }

    /// <summary>
    /// Iterates from oldest to newest by walking forward from index after the newest (NewestRecordIndex + 1).
    /// </summary>
    internal IEnumerable<GnssPlaceRecord> EnumerateOldestFirst()
    {
        if (_records.Count == 0) yield break;
        int idx = _records.Count == 0 ? 0 : (int)((NewestRecordIndex + 1u) % _records.Count);
        for (int i = 0; i < _records.Count; i++)
        {
            yield return _records[idx];
            idx = (idx + 1) % _records.Count;
        }
    }
}

/// <summary>
/// Represents a single GNSS place/position entry from the driver card.
/// </summary>
/// <param name="TimeStampUtc">Timestamp when the position was captured (UTC).</param>
/// <param name="TimeStampGPSFix">GPS-reported timestamp of the fix.</param>
/// <param name="GPSCoordinates">GPS coordinates container.</param>
/// <param name="Odometer">Odometer value in km.</param>
public record GnssPlaceRecord(DateTime TimeStampUtc, DateTime TimeStampGPSFix, GPSCoordinate GPSCoordinates, uint Odometer)
{
    /// <summary>Latitude in decimal degrees.</summary>
    public double LatitudeDeg => GPSCoordinates.Latitude;
    /// <summary>Longitude in decimal degrees.</summary>
    internal double LongitudeDeg => GPSCoordinates.Longitude;
}
