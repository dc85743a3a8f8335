/*
 * Decodes the IC card identification region by alternating single-field reads with three
 * sub-regions that share the same reader: ExtendedSerialNumber, CardApprovalNumber and
 * EmbedderIcAssemblerId. Each sub-region's constructor consumes its own bytes and the next read
 * continues right after them, so the sequence in ProcessInternalData fixes the byte layout of the
 * whole region.
 */
using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class CardIccIdentification : ElementaryRegion
    {
        internal ExtendedSerialNumber ExtendedSerialNumber { get; private set; }

        internal CardApprovalNumber ApprovalNumber { get; private set; }

        internal uint CardPersonaliserID { get; private set; }

        internal EmbedderIcAssemblerId EmbedderIcAssemblerId { get; private set; }

        internal uint IcIdentifier { get; private set; }

        internal uint ClockStop { get; private set; }

        public CardIccIdentification(CustomBinaryReader reader)
            : base(reader)
        { }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            ClockStop = reader.ReadByte();
            ExtendedSerialNumber = new ExtendedSerialNumber(reader);
            ApprovalNumber = new CardApprovalNumber(reader);
            CardPersonaliserID = reader.ReadByte();
            EmbedderIcAssemblerId = new EmbedderIcAssemblerId(reader);
            // The IC identifier is read as two bytes in big-endian order.
            IcIdentifier = reader.ReadUInt16MsbFirst();
        }
    }

    public class ExtendedSerialNumber : BaseSubRegion
    {
        public ExtendedSerialNumber(CustomBinaryReader reader)
            : base(reader)
        { }

        internal byte ManufacturerCode { get; set; }

        internal byte Type { get; set; }

        internal byte Year { get; set; }

        internal byte Month { get; set; }

        internal uint SerialNumber { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            // The 4-byte serial number is big-endian. The BCD month-year value is read before the
            // type and manufacturer code but is split into its parts only afterwards.
            SerialNumber = reader.ReadUInt32MsbFirst();
            var bcdDate = reader.ReadBCDString(2);
            Type = reader.ReadByte();
            ManufacturerCode = reader.ReadByte();
            // The BCD value holds month then year as four decimal digits, so 1223 gives Month 12
            // and Year 23.
            Year = (byte)(bcdDate % 100);
            Month = (byte)(bcdDate / 100);
        }
    }

    public class CardApprovalNumber : BaseSubRegion
    {
        private const int _length = 8;

        internal string SerialNumber { get; set; }

        public CardApprovalNumber(CustomBinaryReader reader)
            : base(reader)
        { }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            SerialNumber = reader.ReadString(_length);
        }
    }

    public class EmbedderIcAssemblerId : BaseSubRegion
    {
        public EmbedderIcAssemblerId(CustomBinaryReader reader)
            : base(reader)
        { }

        internal string CountryCode { get; set; }

        internal string ModuleEmbedder { get; set; }

        internal uint ManufacturerInformation { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            CountryCode = reader.ReadString(2);
            // The BCD digits become a number and then a decimal string, so leading zeros are lost:
            // the digits 0042 become "42".
            ModuleEmbedder = reader.ReadBCDString(2).ToString();
            ManufacturerInformation = reader.ReadByte();
        }
    }
}
