/*
 * Reads a short chip identification region as two 4-byte values, turns each into a hex string and
 * keeps both for internal use by the card reader.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// This region contains additional, manufacturing specific, information about the card chip.
    /// </summary>
    public class CardChipIdentification : ElementaryRegion
    {
        internal string ManufacturingReferences { get; private set; }

        internal string SerialNumber { get; private set; }

        public CardChipIdentification(CustomBinaryReader reader)
            : base(reader)
        { }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            // Order matters: the first four bytes become SerialNumber and the next four
            // ManufacturingReferences, so swapping these lines swaps the values.
            SerialNumber = reader.ReadBytes(4).ToHexString();
            ManufacturingReferences = reader.ReadBytes(4).ToHexString();
        }
    }
}
