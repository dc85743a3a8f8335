/*
 * Reads the card's root directory region, keeps its raw bytes and parses them into a DirFile. A
 * failure, or a stream with nothing left, leaves an empty DirFile rather than an exception.
 */
using System;
using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions
{
    // Represents EF.DIR (the card root directory).
    public class DIR : ElementaryRegion
    {
        public DIR(CustomBinaryReader reader) : base(reader) { }

        /// <summary>
        /// Parsed EF.DIR (EF_Application entries).
        /// </summary>
        public DirFile Dir { get; private set; }

        public byte[] RawData { get; private set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            try
            {
                // On this path RawData stays null.
                if (reader.BaseStream.Length - reader.BaseStream.Position <= 0)
                {
                    Dir = new DirFile(Array.Empty<DirApplication>());
                    return;
                }

                RawData = reader.ReadBytes((int)Length);
                Dir = DirFile.Parse(RawData, Diagnostics);
            }
            catch (Exception ex)
            {
                // A failure inside Parse leaves RawData holding the bytes already read, while Dir
                // is still replaced by an empty DirFile.
                Diagnostics?.Warn(GetType().Name, "EF.DIR", 0, $"Failed to parse EF.DIR: {ex.Message}");
                Dir = new DirFile(Array.Empty<DirApplication>());
            }
        }
    }
}
