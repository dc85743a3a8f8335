using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Regions.Models;

/// <summary>
/// The border-crossings region of a card data file.
/// </summary>
public sealed record CardBorderCrossingRegion(
    ushort NewestRecordIndex,
    IReadOnlyList<CardBorderCrossingRecord> Records);
