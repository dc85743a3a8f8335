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

        public string DriverIdentification { get; set; }

        public string DriverCardReplacementIndex { get; set; }

        public string DriverCardRenewalIndex { get; set; }

        public override string ToString()
            => DriverIdentification + DriverCardReplacementIndex + DriverCardRenewalIndex;

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            DriverIdentification = reader.ReadString(14);
            DriverCardReplacementIndex = reader.ReadString(1);
            DriverCardRenewalIndex = reader.ReadString(1);
        }
    }
}
