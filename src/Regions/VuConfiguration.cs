using System;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// Represents the VU configuration elementary file. The first two bytes (VuLength) indicate the
    /// length of the payload. The file itself contains this length field inside the payload, so the
    /// stream length is expected to be VuLength + 2.
    /// </summary>
    public class VuConfiguration : ElementaryRegion
    {
        /// <summary>
        /// Raw payload of the configuration without the leading VuLength field.
        /// If the declared VuLength is larger than the remaining stream data, the whole payload
        /// is consumed as a best effort.
        /// </summary>
        internal byte[] Payload { get; private set; } = Array.Empty<byte>();

        public VuConfiguration(CustomBinaryReader reader) : base(reader)
        {
        }

        internal ushort VuLength { get; private set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            var remainingAfterHeader = reader.BaseStream.Length - reader.BaseStream.Position;
            if (remainingAfterHeader == 0)
            {
                VuLength = 0;
                Payload = Array.Empty<byte>();
                return;
            }

            // Expected layout per spec: [VuLength (2 bytes)] + payload
            if (remainingAfterHeader >= 2)
            {
                long payloadStart = reader.BaseStream.Position;
                var declaredLength = reader.ReadUInt16MsbFirst();
                var remainingAfterLength = reader.BaseStream.Length - reader.BaseStream.Position;

                if (declaredLength <= remainingAfterLength)
                {
                    VuLength = declaredLength;
                    Payload = reader.ReadBytes(declaredLength);
                    return;
                }

                // Declared length beyond the actual file, rewind and take everything as payload
                reader.BaseStream.Position = payloadStart;
            }

            // Fallback: treat everything after the header as the payload, ignoring any declared length
            var fallbackLength = (int)(reader.BaseStream.Length - reader.BaseStream.Position);
            VuLength = (ushort)fallbackLength;
            Payload = reader.ReadBytes(fallbackLength);
        }
    }
}
