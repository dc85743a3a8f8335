/*
 * Decodes the vehicles-used region: a 2-byte newest-record pointer followed by as many
 * CardVehicleRecord entries as the global hints give. Each record reads odometers, usage times, a
 * VehicleRegistration sub-region and a BCD counter from the shared reader. It also reads a VIN,
 * but only for Gen2 cards, so the hints decide both how many records are read and how long each
 * one is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class CardVehiclesUsed : ElementaryRegion
    {
        public List<CardVehicleRecord> CardVehicleRecords { get; set; } = new();

        public CardVehiclesUsed(CustomBinaryReader reader)
            : base(reader)
        { }

        public uint VehiclePointerNewestRecord { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            VehiclePointerNewestRecord = reader.ReadUInt16MsbFirst();

            // Parse fixed count of CardVehicleRecords
            var count = GlobalHints.NumberOfCardVehicleRecords ?? 0;
            // With no hint the count is 0 and the list stays empty.
            for (int i = 0; i < count; i++)
            {
                // Only EndOfStreamException is caught here; any other exception leaves both the
                // loop and the method.
                try
                {
                    CardVehicleRecords.Add(new CardVehicleRecord(reader));
                }
                catch (EndOfStreamException)
                {
                    // Region may be truncated; keep parsed items.
                    break;
                }
            }
        }
    }

    public class CardVehicleRecord : BaseSubRegion
    {
        public CardVehicleRecord(CustomBinaryReader reader)
            : base(reader)
        { }

        public uint VehicleOdometerBegin { get; set; }

        public uint VehicleOdometerEnd { get; set; }

        /// <summary>
        /// The subtraction is unsigned, so an end value below the begin value wraps around: begin
        /// 100 and end 90 give 4294967286.
        /// </summary>
        public uint Distance => VehicleOdometerEnd - VehicleOdometerBegin;

        public DateTime VehicleFirstUse { get; set; }

        public DateTime VehicleLastUse { get; set; }

        /// <summary>
        /// The result is negative when the last use is earlier than the first use.
        /// </summary>
        public TimeSpan WorkDay => VehicleLastUse - VehicleFirstUse;

        public VehicleRegistration VehicleRegistration { get; set; }

        public uint VuDataBlockCounter { get; set; }

        public string VehicleIdentificationNumber { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            VehicleOdometerBegin = reader.ReadUInt24MsbFirst();
            VehicleOdometerEnd = reader.ReadUInt24MsbFirst();
            VehicleFirstUse = reader.ReadTimeReal();
            VehicleLastUse = reader.ReadTimeReal();
            VehicleRegistration = new VehicleRegistration(reader);
            VuDataBlockCounter = reader.ReadBCDString(2);

            // VIN is only present in Gen2 cards.
            if (GlobalHints.Generation
                is CardGeneration.Gen2_V1 or CardGeneration.Gen2_V2)
            {
                // For other generations the VIN is never read and stays null.
                VehicleIdentificationNumber = reader.ReadString(17);
            }
        }
    }
}
