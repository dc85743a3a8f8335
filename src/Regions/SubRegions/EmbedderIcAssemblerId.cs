/*
 * Reads a two-character country code, a two-byte BCD embedder code and a manufacturer information
 * byte.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class EmbedderIcAssemblerId : BaseSubRegion
{
    public EmbedderIcAssemblerId(CustomBinaryReader reader) : base(reader)
    {
    }

    public string CountryCode { get; set; }

    public string ModuleEmbedder { get; set; }

    public uint ManufacturerInformation { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        CountryCode = reader.ReadString(2);

        // The BCD value is converted as a number, so leading zeros are lost: the digits 0042
        // become "42".
        ModuleEmbedder = reader.ReadBCDString(2).ToString();

        ManufacturerInformation = reader.ReadByte();
    }
}
