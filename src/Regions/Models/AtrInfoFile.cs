/*
 * Holds the ATR info file fields: four leading bytes for structure version, card type, generation
 * and profile, the remaining bytes as historical bytes, and tagged extended regions. The private
 * constructor leaves Parse and FromParts as the only ways to build it, and both replace null
 * inputs with empty arrays.
 */
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.Regions.Models;

public sealed class AtrInfoFile
{
    public byte FileStructureVersion { get; }
    public byte CardType { get; }
    public byte CardGeneration { get; }
    public byte CardProfile { get; }
    public byte[] AtrHistoricalBytes { get; }
    public IReadOnlyList<(byte Tag, byte[] Value)> ExtendedRegions { get; }

    private AtrInfoFile(
        byte fileStructureVersion,
        byte cardType,
        byte cardGeneration,
        byte cardProfile,
        byte[] atrHistorical,
        IReadOnlyList<(byte Tag, byte[] Value)> extended)
    {
        FileStructureVersion = fileStructureVersion;
        CardType = cardType;
        CardGeneration = cardGeneration;
        CardProfile = cardProfile;
        AtrHistoricalBytes = atrHistorical ?? Array.Empty<byte>();
        ExtendedRegions = extended ?? Array.Empty<(byte, byte[])>();
    }

    // --- parsing factory ---
    public static AtrInfoFile Parse(byte[] data, IParseDiagnostics diagnostics = null)
    {
        // Short input never throws: each of the first four fields stays 0 when its byte is
        // missing, so a three-byte input yields profile 0 and no historical bytes.
        if (data == null) data = Array.Empty<byte>();
        byte fsv = 0, ct = 0, cg = 0, cp = 0;
        if (data.Length > 0) fsv = data[0];
        if (data.Length > 1) ct = data[1];
        if (data.Length > 2) cg = data[2];
        if (data.Length > 3) cp = data[3];
        byte[] hist = Array.Empty<byte>();
        if (data.Length > 4)
        {
            // Everything after the first four bytes counts as historical, so a six-byte input
            // gives two historical bytes.
            int len = data.Length - 4;
            hist = new byte[len];
            Array.Copy(data, 4, hist, 0, len);
        }
        // Parse always returns an empty list of extended regions.
        var ext = new List<(byte, byte[])>();
        return new AtrInfoFile(fsv, ct, cg, cp, hist, ext);
    }

    public static AtrInfoFile FromParts(byte fileStructureVersion, byte cardType, byte cardGeneration, byte cardProfile, byte[] atrHistorical, IReadOnlyList<(byte Tag, byte[] Value)> extended = null)
        => new AtrInfoFile(fileStructureVersion, cardType, cardGeneration, cardProfile, atrHistorical ?? Array.Empty<byte>(), extended ?? Array.Empty<(byte, byte[])>());

    /// <summary>
    /// An empty array gives an empty string, and the bytes 0x12 0xAB give "12AB".
    /// </summary>
    public string AtrHistoricalHex => BitConverter.ToString(AtrHistoricalBytes).Replace("-", "");

    /// <summary>
    /// Any generation byte other than 1, 2 or 3 maps to "Unknown".
    /// </summary>
    public string CardGenerationName => CardGeneration switch
    {
        1 => "Gen1",
        2 => "Gen2",
        3 => "Gen2v2",
        _ => "Unknown"
    };
}
