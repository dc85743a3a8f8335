using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions;

public class EventsData : ElementaryRegion
{
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="reader"></param>
    public EventsData(CustomBinaryReader reader)
        : base(reader)
    {
    }

    /// <summary>
    ///     Events data records
    /// </summary>
    public ICollection<EventRecord> EventRecords { get; set; } = new HashSet<EventRecord>();

    /// <summary>
    ///     Internal method to process data
    /// </summary>
    /// <param name="reader"></param>
    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        for (var i = 0; i < GlobalHints.NoOfEventsPerType; i++) EventRecords.Add(new EventRecord(reader));
    }
}

public class EventRecord : BaseSubRegion
{
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="reader"></param>
    public EventRecord(CustomBinaryReader reader)
        : base(reader)
    {
    }

    /// <summary>
    ///     Event type
    /// </summary>
    internal uint EventType { get; set; }

    /// <summary>
    ///     Event begin time
    /// </summary>
    internal DateTime EventBeginTime { get; set; }

    /// <summary>
    ///     Event end time
    /// </summary>
    internal DateTime EventEndTime { get; set; }

    /// <summary>
    ///     Event vehicle registration
    /// </summary>
    internal VehicleRegistration EventVehicleRegistration { get; set; }

    /// <summary>
    ///     Internal method to process data
    /// </summary>
    /// <param name="reader"></param>
    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        EventType = reader.ReadByte();
        EventBeginTime = reader.ReadTimeReal();
        EventEndTime = reader.ReadTimeReal();
        EventVehicleRegistration = new VehicleRegistration(reader);
    }
}
