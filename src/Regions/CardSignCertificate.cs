/*
 * Represents a certificate region whose ProcessInternalData consumes no bytes and only records a
 * warning through Diagnostics when one is present.
 */
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class CardSignCertificate : ElementaryRegion
    {
        public CardSignCertificate(CustomBinaryReader reader)
            : base(reader) { }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            Diagnostics?.Warn("CardSignCertificate", "NotImplemented", 0, "Certificate payload parsing is not implemented yet.");
        }
    }
}
