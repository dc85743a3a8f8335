using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Regions.Models;

/// <summary>
/// A single load/unload event with its GNSS supplement.
///
/// The time stamp has been converted to UTC DateTime.
/// </summary>
public sealed record CardLoadUnloadRecord(
    OperationType OperationType,
    DateTime TimeStampUtc,
    GnssPlaceAuthSimpleRecord Gnss,
    uint VehicleOdometerKm);

/// <summary>
/// The load-and-unload region of a card data file.
/// </summary>
public sealed record CardLoadUnloadRegion(
    ushort NewestRecordIndex,
    IReadOnlyList<CardLoadUnloadRecord> Records);
