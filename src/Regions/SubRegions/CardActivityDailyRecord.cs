/*
 * Parses one daily activity record: a header holding the previous and own record lengths, the day,
 * a presence counter and the day's distance, followed by two-byte activity changes. Each change is
 * built against the day, so its start falls on that date. The loop then chains the ends, so every
 * change runs until the next one starts and the last one runs to the end of the day.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class CardActivityDailyRecord : BaseSubRegion
{
    public ActivityChangeInfo[] ActivityChangeInfoRegions;

    public CardActivityDailyRecord(CustomBinaryReader reader) : base(reader)
    {

    }

    public uint PreviousRecordLength { get; set; }

    public uint RecordLength { get; set; }

    public DateTime RecordDate { get; set; }

    public uint DailyPresenceCounter { get; set; }

    public uint DayDistance { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        PreviousRecordLength = reader.ReadUInt16LE();

        RecordLength = reader.ReadUInt16LE();

        RecordDate = reader.ReadTimeReal();

        DailyPresenceCounter = reader.ReadBCDString(2);

        DayDistance = reader.ReadUInt16LE();


        // Each change takes two bytes after the 12 header bytes, so RecordLength 20 gives 4
        // changes. RecordLength is unsigned, so a value below 12 wraps to a huge count, which the
        // check below rejects.
        var numberOfActivityChanges = (RecordLength - 12) / 2;

        // DoS protection: activity change info can't reasonably exceed this
        if (numberOfActivityChanges == 0 || numberOfActivityChanges > 1024)
        {
            ActivityChangeInfoRegions = Array.Empty<ActivityChangeInfo>();
            return;
        }

        ActivityChangeInfoRegions = new ActivityChangeInfo[numberOfActivityChanges];

        for (int i = 0; i < numberOfActivityChanges; i++)
        {
            ActivityChangeInfoRegions[i] = new ActivityChangeInfo(reader, RecordDate);


            if (i > 0 && i < numberOfActivityChanges)
            {
                // Closes the previous change at this change's start, replacing the End that
                // ActivityChangeInfo computed.
                ActivityChangeInfoRegions[i - 1].End = ActivityChangeInfoRegions[i].Start;
            }

            if (i == numberOfActivityChanges - 1)
            {
                // The last change ends at RecordDate plus 24 hours, so a change starting at 22:00
                // lasts two hours.
                ActivityChangeInfoRegions[i].End = RecordDate.AddHours(24);

            }
        }
    }
}
