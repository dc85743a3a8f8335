/*
 * Reads the card identity in fixed order: the issuing member state byte, the card number
 * sub-region, the issuing authority name, and three TimeReal dates for issue, validity start and
 * expiry.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class DriverCardIdentification : BaseSubRegion
{
    public DriverCardIdentification(CustomBinaryReader reader) : base(reader)
    {
    }

    public uint CardIssuingMemberState { get; set; }

    public CardNumber CardNumber { get; set; }

    public string CardIssuingAuthorityName { get; set; }

    public DateTime CardIssueDate { get; set; }

    public DateTime CardValidityBegin { get; set; }

    public DateTime CardExpiryDate { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        CardIssuingMemberState = reader.ReadByte();

        // CardNumber reads from the same reader, so it must consume exactly its own bytes for the
        // authority name that follows to line up.
        CardNumber = new CardNumber(reader);

        CardIssuingAuthorityName = reader.ReadNameString();

        CardIssueDate = reader.ReadTimeReal();

        CardValidityBegin = reader.ReadTimeReal();

        CardExpiryDate = reader.ReadTimeReal();
    }

}
