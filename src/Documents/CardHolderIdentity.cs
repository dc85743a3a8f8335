namespace ZalroTo.CardReader.Core.Documents;

/// <summary>
/// Owning holder of a DDD card.
/// </summary>
public record CardHolderIdentity(
    string? Surname,
    string? FirstNames,
    string? FullName,
    DateTime BirthDate,
    string? PreferredLanguage);
