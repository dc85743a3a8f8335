namespace ZalroTo.CardReader.Core.Documents;

/// <summary>一筆車輛使用紀錄。</summary>
public record VehicleUseRecord(
    string RegistrationNation,
    string RegistrationNumber,
    DateTime FirstUseUtc,
    DateTime LastUseUtc,
    long OdometerBegin,
    long OdometerEnd,
    long DistanceKm,
    string Vin);
