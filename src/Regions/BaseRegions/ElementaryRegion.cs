using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.Regions.BaseRegions
{
    public abstract class ElementaryRegion : BaseRegion
    {
        private string _certificate = string.Empty;

        protected ElementaryRegion(CustomBinaryReader reader) : base(reader)
        {
            Fid = BCDHelper.ToHexString(Reader.ReadBytes(2));

            // Stream-tolerant header parse:
            // Some providers or partial/corrupted data might truncate the header tail
            // (missing RegionType and multi-byte RegionLength). In that case we should
            // degrade gracefully instead of throwing, so the remainder of the card file
            // can still be parsed.
            var remainingAfterFid = Reader.BaseStream.Length - Reader.BaseStream.Position;
            if (remainingAfterFid < 3)
            {
                // Not enough bytes for RegionType + RegionLength (UInt16)
                try { Diagnostics?.Warn(nameof(ElementaryRegion), "Header", 0, $"Insufficient bytes for region header at position {Reader.BaseStream.Position}; remaining={remainingAfterFid}"); } catch { }
                RegionType = 0;
                RegionLength = 0; // Zero-length region; payload will be empty
                Name = EnumHelper.GetEnumValueByDescription<FID>(Fid).ToString();
                return;
            }

            RegionType = Reader.ReadByte();
            RegionLength = Reader.ReadUInt16MsbFirst();

            // Defensive enum parse: unknown values fall back to "Unknown"
            try
            {
                Name = EnumHelper.GetEnumValueByDescription<FID>(Fid).ToString();
            }
            catch (ArgumentException)
            {
                Name = "Unknown";
            }
            ProcessInternal(reader);
        }

        private void ProcessInternal(CustomBinaryReader reader)
        {
            var initialStreamPosition = reader.BaseStream.Position;

            ProcessInternalData(reader);

            // Accounting for any spillover based on known length
            if (reader.BaseStream.Position - initialStreamPosition < Length)
            {
                reader.BaseStream.Position = initialStreamPosition + Length;
            }
        }

        public string Fid { get; init; }

        public string Name { get; set; }

        /// <summary>
        /// Assigns a certificate string to the region.
        /// </summary>
        public void SetCertificate(string cert)
        {
            _certificate = cert;
        }
    }
}
