/*
 * Reads one event record: a type byte, begin and end times as TimeReal, then the vehicle
 * registration sub-region, all consumed in sequence from the shared reader.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class EventRecord : BaseSubRegion
{
    public EventRecord(CustomBinaryReader reader) : base(reader)
    {
    }

    /// <summary>
    /// Holds the raw type byte as read, with no mapping to a name.
    /// </summary>
    public uint EventType { get; set; }

    public DateTime EventBeginTime { get; set; }

    public DateTime EventEndTime { get; set; }

    public VehicleRegistration EventVehicleRegistration { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        EventType = reader.ReadByte();

        EventBeginTime = reader.ReadTimeReal();

        EventEndTime = reader.ReadTimeReal();

        EventVehicleRegistration = new VehicleRegistration(reader);
    }
}
