/*
 * Parses the vehicle units used file: a two-byte newest-record pointer, followed by as many
 * VehicleUnitRecord entries as GlobalHints.NoOfCardVehicleUnitRecords gives, or none when that
 * hint is absent.
 */
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.Regions
{
    public class VehiclesUnitsUsed : ElementaryRegion
    {
        /// <summary>
        /// The HashSet uses reference equality, so every parsed record is kept even when two are
        /// identical; its enumeration order is not tied to file order.
        /// </summary>
        internal ICollection<VehicleUnitRecord> VehicleUnitRecords { get; set; } = new HashSet<VehicleUnitRecord>();
        public VehiclesUnitsUsed(CustomBinaryReader reader, ParseContext context) : base(reader)
        {
            // _context is stored only after the base constructor has already parsed the file, so
            // ProcessInternalData cannot see it.
            _context = context;
        }

        internal uint VehicleUnitNewestPointerRecord { get; set; }
        private readonly ParseContext _context;

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            VehicleUnitNewestPointerRecord = reader.ReadUInt16MsbFirst();

            for (int i = GlobalHints.NoOfCardVehicleUnitRecords ?? 0; i > 0; i--)
            {
                VehicleUnitRecords.Add(new VehicleUnitRecord(reader));
            }
        }
    }
}
