using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Regions.Models;

/// <summary>
/// Minimal place + authentication status record as used in Gen1 PlaceAuthRecordArray, 
/// section 3.30 PlaceAuthDailyWorkPeriodRegion
/// </summary>
public sealed record PlaceAuthStatusRecord(DateTime TimeStampUtc, AuthStatus AuthenticationStatus);

/// <summary>
/// Gen1 daily work period place/auth records  (e.g. PlaceAuthDailyWorkPeriodRegion).
/// </summary>
public sealed record CardPlaceAuthDailyWorkPeriodRegion(
    ushort NewestRecordIndex,
    IReadOnlyList<PlaceAuthStatusRecord> Records
);
