/*
 * Reads an authority reference in fixed order: a country byte, a three-character nation code, a
 * serial byte, a little-endian 16-bit additional-info value and an identifier byte.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class CertificationAuthorityReference : BaseSubRegion
{
    public CertificationAuthorityReference(CustomBinaryReader reader) : base(reader)
    {

    }

    public uint Country { get; set; }
    public string NationCode { get; set; }

    public uint SerialNumber { get; set; }

    public uint AdditionalInfo { get; set; }

    public uint CaIdentifier { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        Country = reader.ReadByte();
        // Trim removes surrounding whitespace, so "D  " becomes "D".
        NationCode = reader.ReadString(3).Trim();
        SerialNumber = reader.ReadByte();
        AdditionalInfo = reader.ReadUInt16LE();
        CaIdentifier = reader.ReadByte();
    }
}
