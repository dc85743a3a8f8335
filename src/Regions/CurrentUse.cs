/*
 * Decodes the driver card's current-use region: the time a session was opened and the vehicle it
 * was opened in, read in that order from the shared reader.
 */
using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// This region contains information about the current use (vehicle) of the driver card.
    /// </summary>
    public class CurrentUse : ElementaryRegion
    {
        internal DateTime SessionOpenTime { get; set; }

        internal uint VehicleRegistrationNation { get; set; }

        internal string VehicleRegistrationNumber { get; set; }

        public CurrentUse(CustomBinaryReader reader)
            : base(reader)
        { }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            SessionOpenTime = reader.ReadTimeReal();
            VehicleRegistrationNation = reader.ReadByte();
            // As in VehicleRegistration, the number is a code-page byte and 13 characters, and the
            // nation is a single byte widened to uint.
            VehicleRegistrationNumber = reader.ReadInternationalString();
        }
    }
}
