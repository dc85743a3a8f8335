/*
 * A plain holder for a fault's type, begin and end times and vehicle registration; it parses
 * nothing itself.
 */
using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class Fault
{
    public FaultType FaultType { get; set; }

    public DateTime FaultBeginTime { get; set; }

    public DateTime FaultEndTime { get; set; }

    public VehicleRegistration VehicleRegistration { get; set; }
}
