/*
 * Reads a vehicle's registration nation as one byte, followed by the registration number that
 * ReadInternationalString decodes. Other regions embed this type to read these two fields in line.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class VehicleRegistration : BaseSubRegion
{
    public VehicleRegistration(CustomBinaryReader reader) : base(reader)
    {

    }

    public uint VehicleRegistrationNation { get; set; }

    public string VehicleRegistrationNumber { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        VehicleRegistrationNation = reader.ReadByte();

        VehicleRegistrationNumber = reader.ReadInternationalString();
    }
}
