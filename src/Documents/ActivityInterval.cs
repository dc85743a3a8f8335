using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Documents;

/// <summary>
/// A single contiguous interval of a single activity status on the card’s
/// card_activity record.
/// </summary>
public record ActivityInterval(
    DateTime StartUtc,
    DateTime EndUtc,
    ActivityType ActivityType,
    int Slot,
    int Status,
    bool Inserted);
