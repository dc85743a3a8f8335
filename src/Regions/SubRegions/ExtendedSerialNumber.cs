/*
 * Reads an extended serial number whose byte order differs from the property order: a 32-bit
 * little-endian serial, a BCD month/year pair, a type byte and a manufacturer code.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class ExtendedSerialNumber : BaseSubRegion
{
    public ExtendedSerialNumber(CustomBinaryReader reader) : base(reader)
    {
    }

    public byte ManufacturerCode { get; set; }

    public byte Type { get; set; }

    public byte Year { get; set; }

    public byte Month { get; set; }

    public uint SerialNumber { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        SerialNumber = reader.ReadUInt32LE();

        var bcdDate = reader.ReadBCDString(2);

        Type = reader.ReadByte();

        ManufacturerCode = reader.ReadByte();

        // The BCD value holds the month first and then the year, so 1005 gives Month 10 and Year
        // 5.
        Month = (byte)(bcdDate / 100);

        Year = (byte)(bcdDate % 100);
    }
}
