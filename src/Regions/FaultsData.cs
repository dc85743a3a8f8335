using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions;

public class FaultsData : ElementaryRegion
{
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="reader"></param>
    public FaultsData(CustomBinaryReader reader, ParseContext context)
        : base(reader)
    {
        _context = context;
    }

    /// <summary>
    ///     Faults data records
    /// </summary>
    internal ICollection<Fault> Faults { get; set; } = new HashSet<Fault>();

    private readonly ParseContext _context;

    /// <summary>
    ///     Internal method to process data
    /// </summary>
    /// <param name="reader"></param>
    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        for (var i = 0; i < GlobalHints.NoOfFaultsPerType; i++)
            Faults.Add(new Fault
            {
                FaultType = reader.ReadByte(),
                FaultBeginTime = reader.ReadTimeReal(),
                FaultEndTime = reader.ReadTimeReal(),
                VehicleRegistration = new VehicleRegistration(reader)
            });
    }
}

public class Fault
{
    /// <summary>
    ///     Fault type
    /// </summary>
    public byte FaultType { get; set; }

    /// <summary>
    ///     Fault begin time
    /// </summary>
    public DateTime FaultBeginTime { get; set; }

    /// <summary>
    ///     Fault end time
    /// </summary>
    public DateTime FaultEndTime { get; set; }

    /// <summary>
    ///     Fault vehicle registration
    /// </summary>
    public VehicleRegistration VehicleRegistration { get; set; }
}
