/*
 * Reads an ATR information region made of four single header bytes followed by a variable run of
 * historical bytes. The run's size comes from the region length, and all values are packed into an
 * AtrInfoFile exposed as Info.
 */
using System;

namespace ZalroTo.CardReader.Core.Regions;

public class AtrInfo : Regions.BaseRegions.ElementaryRegion
{
    internal byte[] AtrHistoricalBytes { get; private set; } = Array.Empty<byte>();

    public AtrInfo(CustomBinaryReader reader) : base(reader) { }

    internal byte FileStructureVersion { get; private set; }
    internal byte CardType { get; private set; }
    internal byte CardGeneration { get; private set; }
    internal byte CardProfile { get; private set; }
    /// <summary>
    /// Uppercase hex with no separators: bytes 0x3B, 0x8F become "3B8F", and no bytes give an empty
    /// string.
    /// </summary>
    internal string AtrHistoricalHex => BitConverter.ToString(AtrHistoricalBytes).Replace("-", "");
    internal AtrInfoFile? Info { get; private set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        try
        {
            int totalBytes = (int)RegionLength;
            // A zero or negative length reads nothing but still produces an Info whose header
            // values are all zero and whose historical bytes are empty.
            if (totalBytes <= 0)
            {
                FileStructureVersion = 0; CardType = 0; CardGeneration = 0; CardProfile = 0;
                AtrHistoricalBytes = Array.Empty<byte>();
                Info = AtrInfoFile.FromParts(FileStructureVersion, CardType, CardGeneration, CardProfile, AtrHistoricalBytes);
                return;
            }
            // Read the 4 known header bytes first
            FileStructureVersion = reader.ReadByte();
            CardType = reader.ReadByte();
            CardGeneration = reader.ReadByte();
            CardProfile = reader.ReadByte();

            // Remaining bytes are the historical bytes.
            int remaining = totalBytes - 4;
            // For a 10-byte region, 6 historical bytes follow the header; when the length is 4 or
            // less, none are read.
            if (remaining > 0)
            {
                AtrHistoricalBytes = reader.ReadBytes(remaining);
            }
            else
            {
                AtrHistoricalBytes = Array.Empty<byte>();
            }

            Info = AtrInfoFile.FromParts(FileStructureVersion, CardType, CardGeneration, CardProfile, AtrHistoricalBytes);
        }
        catch (Exception ex)
        {
            // A failed read leaves Info null while the header properties keep whatever was read.
            // The inner catch stops a failing diagnostics sink from escaping.
            try { Diagnostics?.Warn("AtrInfo", "Parse", 0, "Failed to parse ATR info: " + ex.Message); } catch { }
            Info = null;
        }
    }
}
