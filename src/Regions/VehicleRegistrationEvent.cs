/*
 * Marked obsolete and hidden from editors, this class adds nothing to VehicleRegistration's
 * parsing.
 */
using System;
using System.ComponentModel;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.Regions
{
    [Obsolete("Deprecated API. Not used by the parser. Will be removed in v2.0. Use DriverCard projections / parsed region models instead.", false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class VehicleRegistrationEvent : VehicleRegistration
    {
        public VehicleRegistrationEvent(CustomBinaryReader reader) : base(reader)
        {
            // Runs after the base constructor and reads no bytes, so the reader stays where
            // VehicleRegistration left it.
            ProcessData(reader);
        }
        private void ProcessData(CustomBinaryReader reader)
        {


        }

    }
}
