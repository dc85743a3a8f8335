using System;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// Simple record representing a GNSS place authentication timestamp paired with basic coordinates and authentication flag.
    /// </summary>
    public record GnssPlaceAuthSimpleRecord(
        DateTime TimeStamp,
        GPSCoordinate? GPSCoordinates,
        bool Authenticated);
}
