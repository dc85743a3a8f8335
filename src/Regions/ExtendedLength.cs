/*
 * Reads a region body as raw bytes: when Length is positive, that many bytes go into RawData;
 * otherwise RawData stays unset.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions;

public class ExtendedLength : ElementaryRegion
{
    public ExtendedLength(CustomBinaryReader reader)
        : base(reader)
    {
    }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        if (Length > 0)
        {
            RawData = reader.ReadBytes((int)Length);
        }
    }

    public byte[] RawData { get; private set; }
}
