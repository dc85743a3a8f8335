using System.Collections.Generic;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// Border crossing record (CardBorderCrossings).
    /// </summary>
    public record CardBorderCrossingRegion(ushort NewestRecordIndex, IReadOnlyList<CardBorderCrossingRecord> Records);
}
