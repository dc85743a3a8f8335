namespace ZalroTo.CardReader.Core.Documents;

/// <summary>
/// Portable license metadata extracted from the driver card licence region.
/// </summary>
public record DriverLicense(
    string IssuingNation,
    string IssuingAuthority,
    string LicenseNumber);
