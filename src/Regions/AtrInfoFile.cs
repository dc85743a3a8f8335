/*
 * Holds decoded ATR information: four header bytes, the historical bytes as raw bytes and hex, and
 * a list of tagged extended entries. Parse splits a raw byte array itself, while FromParts wraps
 * values a caller such as AtrInfo has already split. Both go through the private constructor,
 * which replaces null arrays and lists with empty ones, so these properties are never null.
 */
using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// Parsed ATR info structure.
    /// </summary>
    public class AtrInfoFile
    {
        public byte FileStructureVersion { get; }
        public byte CardType { get; }
        public byte CardGeneration { get; }
        public byte CardProfile { get; }
        public byte[] AtrHistoricalBytes { get; }
        public IReadOnlyList<(byte Tag, byte[] Data)> ExtendedRegions { get; }

        private AtrInfoFile(byte fileStructureVersion, byte cardType, byte cardGeneration, byte cardProfile, byte[] atrHistorical, IReadOnlyList<(byte,byte[])> extended)
        {
            FileStructureVersion = fileStructureVersion;
            CardType = cardType;
            CardGeneration = cardGeneration;
            CardProfile = cardProfile;
            // The array is stored as given, not copied, so later changes made by a FromParts
            // caller show through AtrHistoricalBytes.
            AtrHistoricalBytes = atrHistorical ?? Array.Empty<byte>();
            ExtendedRegions = extended ?? Array.Empty<(byte,byte[])>();
        }
        /// <summary>
        /// Parse from a raw byte array. Handles variable-length historical bytes.
        /// </summary>
        public static AtrInfoFile Parse(byte[] data, IParseDiagnostics? diagnostics = null)
        {
            if (data == null) data = Array.Empty<byte>();
            byte ver = 0, type = 0, gen = 0, profile = 0;
            // Short input is accepted: each missing header byte stays 0, so a 2-byte array sets
            // the version and card type and leaves generation and profile at 0.
            if (data.Length > 0) ver = data[0];
            if (data.Length > 1) type = data[1];
            if (data.Length > 2) gen = data[2];
            if (data.Length > 3) profile = data[3];

            byte[] historical = Array.Empty<byte>();
            // Take all bytes from offset 4 to end.
            if (data.Length > 4)
            {
                // For a 7-byte array, count is 3 and bytes 4 to 6 are copied into a new array that
                // does not share storage with data.
                int count = data.Length - 4;
                historical = new byte[count];
                Array.Copy(data, 4, historical, 0, count);
            }
            // Parse never adds extended entries, so its result always has an empty ExtendedRegions
            // list.
            var extended = new List<(byte,byte[])>();
            return new AtrInfoFile(ver, type, gen, profile, historical, extended);
        }

    // Explicit factory (disambiguation) so callers can pass already-split components
    public static AtrInfoFile FromParts(byte fileStructureVersion, byte cardType, byte cardGeneration, byte cardProfile, byte[] atrHistorical, IReadOnlyList<(byte, byte[])>? extended = null)
            => new AtrInfoFile(fileStructureVersion, cardType, cardGeneration, cardProfile, atrHistorical ?? Array.Empty<byte>(), extended ?? Array.Empty<(byte,byte[])>());

        public string AtrHistoricalHex => BitConverter.ToString(AtrHistoricalBytes).Replace("-", "");
        /// <summary>
        /// Values 1 to 3 map to generation names; any other byte, including the 0 left by short or
        /// empty input, reads as Unknown.
        /// </summary>
        public string CardGenerationName => CardGeneration switch
        {
            0x01 => "Gen1",
            0x02 => "Gen2",
            0x03 => "Gen2v2",
            _ => "Unknown"
        };
    }
}
