/*
 * Reads a vehicle unit entry in order: a TimeReal timestamp, a manufacturer code byte, a device id
 * byte, and a 32-bit little-endian software version kept as the raw number.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;


public class VehicleUnitRecord : BaseSubRegion
{
    public VehicleUnitRecord(CustomBinaryReader reader) : base(reader)
    { }

    public DateTime TimeStamp { get; set; }

    public uint ManufacturerCode { get; set; }

    public uint DeviceId { get; set; }

    public uint VuSoftwareVersion { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        TimeStamp = reader.ReadTimeReal();

        ManufacturerCode = reader.ReadByte();

        DeviceId = reader.ReadByte();

        VuSoftwareVersion = reader.ReadUInt32LE();
    }
}
