/*
 * A region built with no reader, whose processing step only sets Name to a fixed label, so it
 * holds no card data.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class NotFoundRegion : BaseRegion
{
    public NotFoundRegion():base(null)
    {
    }

    public string Name { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        Name = "NotFoundRegion";
    }
}
