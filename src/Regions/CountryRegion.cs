/*
 * Turns a single nation byte into a readable name, which ToString returns. Bytes defined in
 * NationNumeric get their display name. 253, 254 and 255 get fixed group labels, and any other
 * byte gets an "Unknown" label with its hex code.
 */
using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class CountryRegion : BaseRegion
    {
        private byte _byteValue;
        private string _countryName;

        public CountryRegion(CustomBinaryReader reader)
            : base(reader)
        {
        }

        /// <summary>
        /// Returns null until ProcessInternalData has run.
        /// </summary>
        public override string ToString() => _countryName;

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            _byteValue = reader.ReadByte();

            if (Enum.IsDefined(typeof(NationNumeric), _byteValue))
            {
                NationNumeric nation = (NationNumeric)_byteValue;
                _countryName = nation.ToDisplayName();
            }
            else
            {
                // An undefined byte such as 200 gives "Unknown (0xC8)".
                _countryName = _byteValue switch
                {
                    253 => "European Community",
                    254 => "Europe",
                    255 => "World",
                    _ => $"Unknown (0x{_byteValue:X2})"
                };
            }
        }
    }
}
