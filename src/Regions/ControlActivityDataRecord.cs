/*
 * Decodes the record of the last control carried out with the card. Fields are read in a fixed
 * order from the shared reader, and the vehicle part is handed to VehicleRegistration, which
 * consumes its own bytes before the period times are read.
 */
using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// This region contains information about the last inspection done on the driver card.
    /// </summary>
    public class ControlActivityDataRecord : ElementaryRegion
    {
        public string ControlCardPrefixHex { get; private set; } = string.Empty;
        public string ControlCardNumber { get; private set; } = string.Empty;
        public string IssuingState { get; private set; } = string.Empty;

        public ControlActivityDataRecord(CustomBinaryReader reader)
            : base(reader)
        { }

        public byte ControlType { get; private set; }

        public DateTime ControlTime { get; private set; }

        public VehicleRegistration ControlVehicleRegistration { get; private set; }

        public DateTime? ControlDownloadPeriodBegin { get; private set; }

        public DateTime? ControlDownloadPeriodEnd { get; private set; }

        
        /// <summary>
        /// Each read advances the reader, so the sequence must stay as written: type byte, control
        /// time, a 2-character prefix, a 16-character card number, the vehicle registration, then
        /// the download period begin and end.
        /// </summary>
        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            ControlType = reader.ReadByte();
            ControlTime = reader.ReadTimeReal();
            ControlCardPrefixHex = reader.ReadString(2);   // tIda_CardNumberPrefix
            ControlCardNumber = reader.ReadString(16);
            ControlVehicleRegistration = new VehicleRegistration(reader);
            ControlDownloadPeriodBegin = reader.ReadTimeReal();
            ControlDownloadPeriodEnd = reader.ReadTimeReal();
        }
    }
}
