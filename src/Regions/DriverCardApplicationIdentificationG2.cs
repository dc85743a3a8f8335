/*
 * Reads five consecutive big-endian 16-bit values into properties. It then copies the three record
 * counts and the configuration length into GlobalHints so that other code can read them; the first
 * value is kept only in its property. Each value fits in 0 to 65535, so the int casts cannot
 * overflow. Those hints hold these values only after ProcessInternalData has run.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions;

public class DriverCardApplicationIdentificationG2 : ElementaryRegion
{
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="reader"></param>
    public DriverCardApplicationIdentificationG2(CustomBinaryReader reader)
        : base(reader)
    {
    }

    internal uint LengthOfFollowingData { get; set; }
    internal uint NumberOfBorderCrossingRecords { get; set; }
    internal uint NumberOfLoadUnloadRecords { get; set; }
    internal uint NumberOfLoadTypeEntryRecords { get; set; }
    internal uint VuConfigurationLengthRange { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        LengthOfFollowingData = reader.ReadUInt16MsbFirst();
        NumberOfBorderCrossingRecords = reader.ReadUInt16MsbFirst();
        NumberOfLoadUnloadRecords = reader.ReadUInt16MsbFirst();
        NumberOfLoadTypeEntryRecords = reader.ReadUInt16MsbFirst();
        VuConfigurationLengthRange = reader.ReadUInt16MsbFirst();
        GlobalHints.NoOfBorderCrossingRecords = (int)NumberOfBorderCrossingRecords;
        GlobalHints.NoOfLoadUnloadRecords = (int)NumberOfLoadUnloadRecords;
        GlobalHints.NoOfLoadTypeEntryRecords = (int)NumberOfLoadTypeEntryRecords;
        GlobalHints.VuConfigurationLength = (int)VuConfigurationLengthRange;
    }
}
