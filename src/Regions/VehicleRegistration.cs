/*
 * Decodes a vehicle registration that sits inside a larger region: one nation byte followed by an
 * international string. Both are read from the caller's reader, so the caller continues right
 * after them.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// Registration nation and number of a vehicle.
    /// </summary>
    public class VehicleRegistration : BaseSubRegion
    {
        public VehicleRegistration(CustomBinaryReader reader)
            : base(reader)
        { }

        public uint VehicleRegistrationNation { get; set; }

        public string VehicleRegistrationNumber { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            VehicleRegistrationNation = reader.ReadByte();
            VehicleRegistrationNumber = reader.ReadInternationalString();
        }
    }
}
