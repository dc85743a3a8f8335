/*
 * Carries one card event's raw type code, UTC time span and optional vehicle details.
 */
namespace ZalroTo.CardReader.Core.Documents;

public record CardEventRecord(
    int TypeRaw,
    DateTime BeginUtc,
    DateTime EndUtc,
    string? VehicleNation,
    string? VehicleNumber);
