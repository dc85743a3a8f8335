/*
 * Reads one vehicle-use record: 24-bit begin and end odometer readings, first and last use times,
 * the registration sub-region and a BCD block counter. A 17-character VIN is also read when the
 * underlying stream is long enough.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class CardVehicleRecord : BaseSubRegion
{
    public CardVehicleRecord(CustomBinaryReader reader) : base(reader)
    {
    }

    public uint VehicleOdometerBegin { get; set; }

    public uint VehicleOdometerEnd { get; set; }

    /// <summary>
    /// The subtraction is unsigned, so an end reading below the begin reading wraps to a very large
    /// number.
    /// </summary>
    public uint Distance => VehicleOdometerEnd - VehicleOdometerBegin;

    public DateTime VehicleFirstUse { get; set; }

    public DateTime VehicleLastUse { get; set; }

    public TimeSpan WorkDay => VehicleLastUse - VehicleFirstUse;

    public VehicleRegistration VehicleRegistration { get; set; }

    public uint VuDataBlockCounter { get; set; }
    public string VehicleIdentificationNumber { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {

        VehicleOdometerBegin = reader.ReadUInt24LE();

        VehicleOdometerEnd = reader.ReadUInt24LE();

        VehicleFirstUse = reader.ReadTimeReal();

        VehicleLastUse = reader.ReadTimeReal();

        VehicleRegistration = new VehicleRegistration(reader);

        VuDataBlockCounter = reader.ReadBCDString(2);

        // The VIN is read only when the whole underlying stream exceeds 6202 bytes; otherwise
        // VehicleIdentificationNumber stays null.
        if (reader.BaseStream.Length > 6202)
        {
            VehicleIdentificationNumber = reader.ReadString(17);
        }
    }
}
