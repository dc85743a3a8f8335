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
        long startPos = reader.BaseStream.Position;
        int attempt = (int)(Length - (reader.BaseStream.Position - startPos));
        if (attempt > 0)
        {
            RawData = reader.ReadBytes(attempt);
        }
    }

    public byte[] RawData { get; private set; }
}
