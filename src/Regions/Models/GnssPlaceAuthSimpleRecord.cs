using System;
using ZalroTo.CardReader.Core.Regions.SubRegions;

namespace ZalroTo.CardReader.Core.Regions.Models;

/// <summary>
/// Simple place record with authentication flag (no odometer).
/// </summary>
public sealed record GnssPlaceAuthSimpleRecord(
    DateTime TimeStamp,
    GPSCoordinate GPSCoordinates,
    bool Authenticated
);
