using System;

namespace ZalroTo.CardReader.Core.RegionModel
{
    /// <summary>
    /// Gen2-only card-side metadata from IdentificationGen2.NoOf* fields.
    /// </summary>
    public sealed class Gen2Extras
    {
        /// <summary>NoOfBorderCrossingRecords (2 bytes).</summary>
        public int NoOfBorderCrossingRecords { get; init; }

        /// <summary>NoOfLoadUnloadRecords (2 bytes).</summary>
        public int NoOfLoadUnloadRecords { get; init; }

        /// <summary>NoOfLoadTypeEntryRecords (2 bytes).</summary>
        public int NoOfLoadTypeEntryRecords { get; init; }

        /// <summary>VuConfigurationLength (2 bytes).</summary>
        public int VuConfigurationLength { get; init; }

        // --- Parsed results (mutable) ---

        /// <summary>Number of border crossing records parsed (0 if no file).</summary>
        public int BorderCrossingsCount { get; set; }

        /// <summary>Number of load/unload operations parsed (0 if no file).</summary>
        public int LoadUnloadCount { get; set; }

        /// <summary>Number of NatLoadType entries parsed (0 if no file).</summary>
        public int LoadTypeEntriesCount { get; set; }

        /// <summary>Raw VU config blob, if VuConfiguration EF was present and length > 0.</summary>
        public byte[]? VuConfigurationBlob { get; set; }

        /// <summary>Number of GNSS places parsed.</summary>
        public int GnssPlacesCount { get; set; }

        /// <summary>Number of GNSS place authentication entries parsed.</summary>
        public int GnssPlacesAuthCount { get; set; }

        /// <summary>Whether authentication records were present.</summary>
        public bool ContainsAuthenticationRecords { get; init; }
        /// <summary>Timestamp of the most recent authentication record, if any.</summary>
        public DateTime? LatestAuthTimestamp { get; set; }
    }
}
