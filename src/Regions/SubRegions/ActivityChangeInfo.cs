/*
 * Decodes one two-byte activity change into slot, status, card-inserted flag, activity and a start
 * time on the record's day. CardActivityDailyRecord later overwrites End, so that each change
 * lasts until the next one begins.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class ActivityChangeInfo : BaseSubRegion
{
    private int _time;

    public ActivityChangeInfo(CustomBinaryReader reader, DateTime recordDate) : base(reader)
    {
        // _time counts minutes after midnight and must be below 1440. A larger value gives an hour
        // above 23, and the DateTime constructor rejects it.
        Start = new DateTime(recordDate.Year, recordDate.Month, recordDate.Day, _time / 60, _time % 60, 0);
        End = Start.AddMinutes(_time);
    }

    public TimeSpan Duration => End.Subtract(Start);

    public byte Slot { get; private set; }

    public byte Status { get; private set; }

    public ActivityType Activity { get; private set; }

    public bool Inserted { get; private set; }

    public DateTime Start { get; set; }

    public DateTime End { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        byte firstByte = reader.ReadByte();
        byte secondByte = reader.ReadByte();

        this.Slot = (byte)((firstByte >> 7) & 1);
        this.Status = (byte)((firstByte >> 6) & 1);
        this.Inserted = ((firstByte >> 5) & 1) == 0;
        this.Activity = (ActivityType)((firstByte >> 3) & 3);
        // The low three bits of the first byte and all of the second byte form an 11-bit minute
        // count. For example, bytes 0x0A 0x1E give 2×256+30 = 542, which becomes a start of 09:02.
        this._time = ((firstByte & 7) << 8) | secondByte;
    }
}
