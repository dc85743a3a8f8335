/*
 * Decodes the driver card identification region as two sub-regions read back to back from one
 * reader. The card's own identification comes first, with the issuing state, card number,
 * authority and three dates. The card holder's identification follows, and its bytes start where
 * the first sub-region stops.
 */
using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class Identification : ElementaryRegion
    {
        public DriverCardIdentification CardIdentification { get; private set; }

        public DriverCardHolderIdentification DriverCardHolderIdentification { get; private set; }

        public Identification(CustomBinaryReader reader)
            : base(reader)
        { }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            // Swapping these two lines would misread both parts, because the holder data follows
            // the card data in the stream.
            CardIdentification = new DriverCardIdentification(reader);
            DriverCardHolderIdentification = new DriverCardHolderIdentification(reader);
        }
    }

    public class DriverCardIdentification : BaseSubRegion
    {
        public DriverCardIdentification(CustomBinaryReader reader)
            : base(reader)
        { }

        public uint CardIssuingMemberState { get; set; }

        public CardNumber CardNumber { get; set; }

        public string CardIssuingAuthorityName { get; set; }

        public DateTime CardIssueDate { get; set; }

        public DateTime CardValidityBegin { get; set; }

        public DateTime CardExpiryDate { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            CardIssuingMemberState = reader.ReadByte();
            // CardNumber reads its own fields, and the authority name is read only after it has
            // consumed its bytes.
            CardNumber = new CardNumber(reader);
            CardIssuingAuthorityName = reader.ReadNameString();
            CardIssueDate = reader.ReadTimeReal();
            CardValidityBegin = reader.ReadTimeReal();
            CardExpiryDate = reader.ReadTimeReal();
        }
    }
}
