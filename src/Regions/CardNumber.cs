/*
 * Reads a driver card number in place: the 14-character driver identification, then the
 * replacement index and the renewal index, one character each, 16 bytes in all. ToString gives
 * the three parts as they stand on the card, padding included.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class CardNumber : BaseSubRegion
    {
        public CardNumber(CustomBinaryReader reader)
            : base(reader)
        { }

        private string _driverIdentification;

        private string _replacementIndex;

        private string _renewalIndex;

        public override string ToString() => _driverIdentification + _replacementIndex + _renewalIndex;

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            _driverIdentification = reader.ReadString(14);
            _replacementIndex = reader.ReadString(1);
            _renewalIndex = reader.ReadString(1);
        }
    }
}
