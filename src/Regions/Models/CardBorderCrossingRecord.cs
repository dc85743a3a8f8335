using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Regions.Models;

/// <summary>
/// A single border-crossing event, combining the 18-byte region-01 record
/// with its 10-byte GNSS-2 supplement.
///
/// The 'stamp' days-since-1970 field has been converted to UTC DateTime; all
/// other fields are verbatim from the wire.
/// </summary>
public sealed record CardBorderCrossingRecord(
    byte CountryLeft,                  /// 1 byte.
    byte CountryEntered,               /// 1 byte.
    DateTime TimeStampUtc,             /// 4-byte occurrence moment.
    GnssPlaceAuthRecord Gnss,          /// From GNSS-2 (10 bytes).
    uint VehicleOdometerKm);           /// 3 bytes.
