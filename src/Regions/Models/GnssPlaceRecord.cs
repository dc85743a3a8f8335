using System;
using ZalroTo.CardReader.Core.Regions.SubRegions;

namespace ZalroTo.CardReader.Core.Regions.Models;

/// <summary>
/// GNSS place record as used in PlaceRecords (GNSSPlaceRecord).
/// </summary>
public sealed record GnssPlaceRecord(
    DateTime TimeStampUtc,
    DateTime TimeStampGPSFix,
    GPSCoordinate GPSCoordinates,
    uint Odometer
)
{
    public double LatitudeDeg  => GPSCoordinates.Latitude;
    public double LongitudeDeg => GPSCoordinates.Longitude;
}
