using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Regions.Models;

/// <summary>
/// An accumulated-driving entry — the time stamp has already been converted to UTC.
/// </summary>
public sealed record GnssAccumulatedDrivingAuthRecord(
    DateTime TimeStampUtc,
    AuthStatus AuthenticationStatus);
