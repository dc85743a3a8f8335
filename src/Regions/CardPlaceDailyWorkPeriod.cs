/*
 * Decodes the places region. ProcessInternalData reads a newest-record pointer, then as many
 * PlaceRecord entries as the global hints give, and stops at the first failure. Each PlaceRecord
 * reads its fields, adds an EntryGNSSPlaceRecord when the Gen2 hint is set, and offers display
 * helpers for country codes and Spanish region codes.
 */
using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class CardPlaceDailyWorkPeriod : ElementaryRegion
    {
        internal List<PlaceRecord> PlaceRecords { get; set; } = new List<PlaceRecord>();

        public CardPlaceDailyWorkPeriod(CustomBinaryReader reader)
            : base(reader)
        { }

        internal uint PlacesPointerNewestRecord { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            // The pointer is two bytes when IsGen2 is set on this region and one byte otherwise;
            // the wrong width shifts every record after it.
            PlacesPointerNewestRecord = IsGen2 ? reader.ReadUInt16MsbFirst() : reader.ReadByte();
            // Without the hint the count is 0 and no records are read.
            var placesCount = RegionModel.GlobalHints.NumberOfCardPlaceRecords ?? 0;
            // Clearing first means a second read replaces the list rather than appending to it.
            PlaceRecords.Clear();
            for (int i = 0; i < placesCount; i++)
            {
                try
                {
                    PlaceRecords.Add(new PlaceRecord(reader));
                }
                catch (Exception ex)
                {
                    // Log the error
                    try { Diagnostics?.Warn(Name ?? "CardPlaceDailyWorkPeriod", "PlaceRecord", 0, $"Error reading PlaceRecord at index {i}: {ex.Message}"); } catch { }
                    // Records read before the failure are kept; the inner try stops a failing
                    // warning from escaping the catch block.
                    break; // Stop processing this region to avoid cascading errors
                }
            }
        }
    }

    /// <summary>
    /// PlaceRecord.
    /// </summary>
    public class PlaceRecord : BaseSubRegion
    {
        public PlaceRecord(CustomBinaryReader reader)
            : base(reader)
        { }

        internal DateTime EntryTime { get; set; }

        internal uint EntryTypeWorkPeriod { get; set; }

        internal uint DailyWorkPeriodCountry { get; set; }

        internal uint DailyWorkPeriodRegion { get; set; }

        internal uint VehicleOdometer { get; set; }

        internal EntryGNSSPlaceRecord EntryGNSSPlaceRecord { get; set; }
        

        internal byte EntryTypeValue => (byte)EntryTypeWorkPeriod;

        /// <summary>
        /// Values above 255 give an empty string; lower values are cast to NationNumeric even if no
        /// member has that value.
        /// </summary>
        internal string DailyWorkPeriodCountryIso
            => DailyWorkPeriodCountry <= byte.MaxValue
                ? ((Common.Enums.NationNumeric)(byte)DailyWorkPeriodCountry).ToIso()
                : string.Empty;

        /// <summary>
        /// Values above 255 fall back to text such as "code:300".
        /// </summary>
        internal string DailyWorkPeriodCountryName
            => DailyWorkPeriodCountry <= byte.MaxValue
                ? ((Common.Enums.NationNumeric)(byte)DailyWorkPeriodCountry).ToDisplayName()
                : $"code:{DailyWorkPeriodCountry}";

        /// <summary>
        /// The region byte is translated only when the country is Spain; every other country gives
        /// an empty string.
        /// </summary>
        internal string DailyWorkPeriodRegionName
            => DailyWorkPeriodCountry <= byte.MaxValue &&
               (byte)DailyWorkPeriodCountry == (byte)Common.Enums.NationNumeric.Spain
                ? ((Common.Enums.SpainRegionNumeric)(byte)DailyWorkPeriodRegion).ToDisplayName()
                : string.Empty;
        
        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            // The hint is read before any field, so it decides whether GNSS data follows the
            // odometer.
            IsGen2 = RegionModel.GlobalHints.Generation
                is Common.Enums.CardGeneration.Gen2_V1 or Common.Enums.CardGeneration.Gen2_V2;
            EntryTime = reader.ReadTimeReal();
            EntryTypeWorkPeriod = reader.ReadByte();
            DailyWorkPeriodCountry = reader.ReadByte();
            DailyWorkPeriodRegion = reader.ReadByte();
            VehicleOdometer = reader.ReadUInt24MsbFirst();

            if (IsGen2)
            {
                EntryGNSSPlaceRecord = new EntryGNSSPlaceRecord(reader);
            }
        }

    }
    /// <summary>
    /// GNSS PlaceRecord (Gen2 extension).
    /// </summary>
    public class EntryGNSSPlaceRecord : BaseSubRegion
    {
        public EntryGNSSPlaceRecord(CustomBinaryReader reader)
            : base(reader)
        { }

            internal DateTime TimeStamp { get; set; }

            internal GPSCoordinate GeoCoordinates { get; set; }

            

            /// <summary>
            /// The time stamp is read first and the GPS coordinate second, both from the caller's
            /// reader.
            /// </summary>
            protected override void ProcessInternalData(CustomBinaryReader reader)
            {
                TimeStamp = reader.ReadTimeReal();
                GeoCoordinates = reader.ReadGPS();
            }
          
    }
}
