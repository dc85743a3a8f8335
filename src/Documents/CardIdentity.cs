namespace ZalroTo.CardReader.Core.Documents;

/// <summary>
/// Card-level identification block.
/// </summary>
public record CardIdentity(
    string IssuingMemberState,
    string CardNumberText,
    string IssuingAuthorityName,
    DateTime IssueDate,
    DateTime ValidFrom,
    DateTime ExpiryDate);
