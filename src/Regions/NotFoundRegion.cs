/*
 * Placeholder region with a null reader; the base constructor parses nothing, so Name is set only
 * if ProcessInternalData is called.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core;

namespace ZalroTo.CardReader.Core.Regions
{
    public class NotFoundRegion : BaseRegion
    {
        internal string Name { get; set; }
        public NotFoundRegion() : base(null)
        {
        }

        // Process internal data implementation for NotFoundRegion
        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            Name = "NotFoundRegion";
        }
    }
}
