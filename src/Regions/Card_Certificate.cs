/*
 * Decodes a 194-byte certificate region. A 128-byte signature and a 58-byte public key remainder
 * are kept as hex strings. An 8-byte certification authority reference follows, read by its own
 * sub-region from the same reader, which adds up to the 194 bytes.
 */
using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class Card_Certificate : ElementaryRegion
    {
        internal string Signature { get; set; }

        internal string PublicKeyRemainder { get; set; }

        internal CertificationAuthorityReference CertificationAuthorityReference { get; set; }

        public Card_Certificate(CustomBinaryReader reader)
            : base(reader)
        { }
        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            Signature = reader.ReadBytes(128).ToHexString();
            PublicKeyRemainder = reader.ReadBytes(58).ToHexString();
            CertificationAuthorityReference = new CertificationAuthorityReference(reader);
        }
    }

    public class CertificationAuthorityReference : BaseSubRegion
    {
        public CertificationAuthorityReference(CustomBinaryReader reader)
            : base(reader)
        { }

        internal uint Country { get; set; }

        internal string NationCode { get; set; }

        internal uint SerialNumber { get; set; }

        internal uint AdditionalInfo { get; set; }

        internal uint CaIdentifier { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            Country = reader.ReadByte();                     // 1 byte
            // Trim removes the padding, so a code shorter than three characters comes out shorter,
            // as in the examples.
            NationCode = reader.ReadString(3).Trim();         // 3 bytes (e.g. "E", "NL")
            SerialNumber = reader.ReadByte();                // 1 byte
            // The two bytes are read as one big-endian value.
            AdditionalInfo = reader.ReadUInt16MsbFirst();     // 2 bytes
            CaIdentifier = reader.ReadByte();                // 1 byte
        }
    }
}
