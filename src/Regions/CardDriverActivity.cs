/*
 * Decodes the driver activity region, a cyclic buffer of daily records. The two pointers are read
 * first. When the buffer has wrapped, the remaining bytes are rotated so the oldest record comes
 * first, and CardActivityDailyRecord entries are then read from a memory stream over that copy.
 * Each daily record reads its changes as ActivityChangeInfo entries and chains them so that every
 * activity ends where the next one starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// This region contains the driver activity data, stored as a cyclic buffer of daily records.
    /// </summary>
    public class CardDriverActivity : ElementaryRegion
    {
        private readonly ParseContext _context;

        public ICollection<CardActivityDailyRecord> CardActivityDailyRecords { get; set; } = new HashSet<CardActivityDailyRecord>();

        public CardDriverActivity(CustomBinaryReader reader, ParseContext context)
            : base(reader)
        {
            _context = context;
        }

        public uint PointerOldestDayRecord { get; set; }

        public uint PointerNewestRecord { get; set; }

        /// <summary>
        /// Taken from the global hints and 0 when no length was recorded; the parsing below does
        /// not use it.
        /// </summary>
        public int ActivityDailyRecordsLength => GlobalHints.ActivityStructureLength ?? 0;

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            PointerOldestDayRecord = reader.ReadUInt16MsbFirst();
            PointerNewestRecord = reader.ReadUInt16MsbFirst();

            // Subtracting 4 removes the two 2-byte pointers from the region length.
            int dataLength = (int)Length - 4;
            byte[] rawData = reader.ReadBytes(dataLength);
            byte[] orderedData;

            // Unwrap the cyclic buffer so that records start with the oldest one.
            if (dataLength > 0 && PointerOldestDayRecord > 0 && PointerOldestDayRecord <= dataLength)
            {
                // Example: with 100 data bytes and the oldest record at 70, tailLength is 30, so
                // bytes 70 to 99 move to the front and bytes 0 to 69 follow them.
                int oldest = (int)PointerOldestDayRecord;
                int tailLength = dataLength - oldest;
                orderedData = new byte[dataLength];
                Array.Copy(rawData, oldest, orderedData, 0, tailLength);
                Array.Copy(rawData, 0, orderedData, tailLength, oldest);
            }
            else
            {
                orderedData = rawData;
            }

            using (var recordReader = new CustomBinaryReader(new MemoryStream(orderedData, false), false))
            {
                // 12 is the size of the daily record header, the same 12 that is subtracted from
                // RecordLength below, so a trailing fragment shorter than a header is skipped.
                while (recordReader.BaseStream.Position + 12 <= recordReader.BaseStream.Length)
                {
                    CardActivityDailyRecords.Add(new CardActivityDailyRecord(recordReader));
                }
            }
        }
    }

    public class CardActivityDailyRecord : BaseSubRegion
    {
        internal ActivityChangeInfo[] ActivityChangeInfoRegions;

        public CardActivityDailyRecord(CustomBinaryReader reader)
            : base(reader)
        { }

        internal uint PreviousRecordLength { get; set; }

        internal uint RecordLength { get; set; }

        internal DateTime RecordDate { get; set; }

        internal uint DailyPresenceCounter { get; set; }

        internal uint DayDistance { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            PreviousRecordLength = reader.ReadUInt16MsbFirst();
            RecordLength = reader.ReadUInt16MsbFirst();
            RecordDate = reader.ReadTimeReal();
            DailyPresenceCounter = reader.ReadBCDString(2);
            DayDistance = reader.ReadUInt16MsbFirst();

            // RecordLength includes the 12-byte header and each change takes 2 bytes, so a length
            // of 20 gives 4 changes. The subtraction is unsigned, so a length of 8 wraps to a huge
            // count, which the 1024 limit rejects.
            uint changeCount = (RecordLength - 12u) / 2u;
            if (changeCount == 0 || changeCount > 1024)
            {
                ActivityChangeInfoRegions = Array.Empty<ActivityChangeInfo>();
                return;
            }

            ActivityChangeInfoRegions = new ActivityChangeInfo[changeCount];
            for (int i = 0; i < changeCount; i++)
            {
                ActivityChangeInfoRegions[i] = new ActivityChangeInfo(reader, RecordDate);

                // Each activity ends where the next one starts.
                if (i > 0)
                {
                    ActivityChangeInfoRegions[i - 1].End = ActivityChangeInfoRegions[i].Start;
                }

                // The last activity lasts until the end of the day.
                if (i == changeCount - 1)
                {
                    ActivityChangeInfoRegions[i].End = RecordDate.AddHours(24);
                }
            }
        }
    }

    internal class ActivityChangeInfo : BaseSubRegion
    {
        private int _time;

        internal int GetTimeDebug() => _time;

        internal ActivityChangeInfo(CustomBinaryReader reader, DateTime recordDate)
            : base(reader)
        {
            // Start is _time minutes after midnight of the record date, using _time as
            // ProcessInternalData left it. A value of 1440 or more gives an hour of 24 or more,
            // which the DateTime constructor rejects. End is provisional until
            // CardActivityDailyRecord overwrites it.
            Start = new DateTime(recordDate.Year, recordDate.Month, recordDate.Day, _time / 60, _time % 60, 0);
            End = Start.AddMinutes(_time);
        }

        internal TimeSpan Duration => End.Subtract(Start);

        internal byte Slot { get; private set; }

        internal byte Status { get; private set; }

        internal ActivityType Activity { get; private set; }

        internal bool Inserted { get; private set; }

        internal DateTime Start { get; set; }

        internal DateTime End { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            // From the highest bit down, the two bytes hold the slot, the status, an inserted flag
            // that is 0 when inserted, a 2-bit activity and an 11-bit minute of day. Example: 0x19
            // then 0xFE gives slot 0, status 0, inserted, activity 3 and minute 510, which is
            // 08:30.
            byte high = reader.ReadByte();
            byte low = reader.ReadByte();

            Slot = (byte)((high >> 7) & 1);
            Status = (byte)((high >> 6) & 1);
            Inserted = ((high >> 5) & 1) == 0;
            Activity = (ActivityType)((high >> 3) & 3);
            _time = ((high & 7) << 8) | low;
        }
    }
}
