using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Regions.Models;

/// <summary>
/// A single load-type entry — the time stamp has already been converted to UTC.
/// </summary>
public sealed record CardLoadTypeEntry(DateTime TimeStampUtc, LoadType LoadType);

/// <summary>
/// The load-type entries region of a card data file.
/// </summary>
public sealed record CardLoadTypeEntriesRegion(
    ushort NewestRecordIndex,
    IReadOnlyList<CardLoadTypeEntry> Records);
