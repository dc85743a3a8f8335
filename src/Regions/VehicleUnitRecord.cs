/*
 * One vehicle unit entry, read in its base constructor in a fixed order: a TimeReal, two single
 * bytes, and a big-endian four-byte value.
 */
using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class VehicleUnitRecord : BaseSubRegion
    {
        public VehicleUnitRecord(CustomBinaryReader reader) : base(reader)
        {
        }

        internal DateTime TimeStamp { get; set; }
        internal uint ManufacturerCode { get; set; }
        internal uint DeviceId { get; set; }
        internal uint VuSoftwareVersion { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            TimeStamp = reader.ReadTimeReal();
            // ManufacturerCode and DeviceId are each a single byte widened to uint, so both range
            // from 0 to 255.
            ManufacturerCode = reader.ReadByte();
            DeviceId = reader.ReadByte();
            VuSoftwareVersion = reader.ReadUInt32MsbFirst();
        }
    }
}
