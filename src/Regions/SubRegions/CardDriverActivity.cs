/*
 * Parses the driver activity file: a four-byte header of two little-endian offsets, followed by a
 * cyclic area of daily records. When the oldest offset is not at the start, the area is rotated
 * so that records run oldest first, and the newest offset is moved to match. GetLatest parses the
 * newest record without disturbing the read position. The main loop then reads records in order
 * until one has the same daily presence counter, filling CardActivityDailyRecords.
 */
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class CardDriverActivity : ElementaryRegion
{
    public ICollection<CardActivityDailyRecord> CardActivityDailyRecords { get; set; } = new HashSet<CardActivityDailyRecord>();

    public CardDriverActivity(CustomBinaryReader reader) : base(reader)
    {
    }

    public uint PointerOldestDayRecord { get; set; }

    public uint PointerNewestRecord { get; set; }

    /// <summary>
    /// Returns 0 when GlobalHints holds no activity structure length.
    /// </summary>
    public static int ActivityDailyRecordsLength => GlobalHints.ActivityStructureLength.GetValueOrDefault();

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        PointerOldestDayRecord = reader.ReadUInt16LE();
        PointerNewestRecord = reader.ReadUInt16LE();

        // Read the full data content to handle wraparound if needed
        reader.BaseStream.Position -= 4;
        // Steps back over the two offsets, so fullData holds the header plus the whole cyclic
        // area of this region; this requires a seekable stream.
        var fullData = reader.ReadBytes((int)Length);

        // Check if data needs to be unwrapped - when the oldest record is not at the start
        var unwrappedData = fullData;
        var newestRecordPointer = PointerNewestRecord;

        if (fullData.Length < 4)
        {
            return;
        }

        var cyclicDataLength = fullData.Length - 4;

        if (cyclicDataLength > 0 && PointerOldestDayRecord > 0 && PointerOldestDayRecord <= cyclicDataLength)
        {
            // Data wraps around: reorder so oldest record starts right after header
            int cyclicStart = (int)PointerOldestDayRecord;
            int tailLength = cyclicDataLength - cyclicStart; // data from oldest to end of cyclic area

            var reordered = new byte[fullData.Length];

            // Copy 4-byte header
            Array.Copy(fullData, 0, reordered, 0, 4);

            // Move: tail portion (oldest → end) right after header
            Array.Copy(fullData, 4 + cyclicStart, reordered, 4, tailLength);

            // Move: head portion (start → newest) after tail
            Array.Copy(fullData, 4, reordered, 4 + tailLength, cyclicStart);

            unwrappedData = reordered;
            // Example: with a 100-byte area, oldest 70 and newest 20, tailLength is 30. Bytes
            // 70–99 move to the front, followed by bytes 0–69, and the newest record at old offset
            // 20 now sits at 30 + 20 = 50; a newest record at 90 sits at (30 + 90) % 100 = 20.
            newestRecordPointer = (uint)((tailLength + PointerNewestRecord) % cyclicDataLength);
        }

        // A newest offset outside the cyclic area leaves CardActivityDailyRecords empty.
        if (newestRecordPointer >= cyclicDataLength)
        {
            return;
        }

        // Parse records from the (possibly reordered) data
        using var cyclicByteReader = new CustomBinaryReader(new MemoryStream(unwrappedData, false), false);
        cyclicByteReader.BaseStream.Position = 0;
        
        // Skip the 4-byte header
        cyclicByteReader.ReadUInt16LE(); // PointerOldestDayRecord (already read above)
        cyclicByteReader.ReadUInt16LE(); // PointerNewestRecord (already read above)

        // Offsets count from the end of the header, which is why GetLatest adds 4 before seeking.
        var recordLatest = GetLatest(newestRecordPointer, cyclicByteReader);

        var stop = false;

        while (!stop && cyclicByteReader.BaseStream.Position < cyclicByteReader.BaseStream.Length)
        {
            var item = new CardActivityDailyRecord(cyclicByteReader);

            CardActivityDailyRecords.Add(item);

            // Parsing stops after the record whose presence counter matches the newest record's,
            // so bytes after it are not parsed. If no record matches, reading continues to the end
            // of the stream.
            if (item.DailyPresenceCounter == recordLatest.DailyPresenceCounter)
            {
                stop = true;
            }
        }
    }

    private static CardActivityDailyRecord GetLatest(uint pointerNewestRecord, CustomBinaryReader reader)
    {
        // Saves and then restores the position, so the caller's sequential reading continues where
        // it was.
        var current = reader.BaseStream.Position;

        reader.BaseStream.Position = pointerNewestRecord + 4;

        var latestRecord = new CardActivityDailyRecord(reader);

        reader.BaseStream.Position = current;

        return latestRecord;
    }
}
