/*
 * Reads an eight-character string from the card into SerialNumber and parses nothing else.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class CardApprovalNumber : BaseSubRegion
{
    private const int _length = 8;

    public CardApprovalNumber(CustomBinaryReader reader) : base(reader)
    {

    }
    public string SerialNumber { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        SerialNumber = reader.ReadString(_length);
    }
}
