/*
 * Immutable pairing of a newest-record index with place authentication status records, the same
 * shape that PlacesAuthentication exposes.
 */
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public record CardPlaceAuthDailyWorkPeriodRegion(ushort NewestRecordIndex, IReadOnlyList<PlaceAuthStatusRecord> Records);
}
