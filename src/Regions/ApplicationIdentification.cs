using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions;

public class ApplicationIdentification : ElementaryRegion
{
    /// <summary>
    ///     Constructor
    /// </summary>
    /// <param name="reader"></param>
    public ApplicationIdentification(CustomBinaryReader reader)
        : base(reader)
    {
    }

    /// <summary>
    ///     Type of tachographic card ID
    /// </summary>
    public uint TypeOfTachographCardId { get; set; }

    /// <summary>
    ///     Card structure version
    /// </summary>
    public uint CardStructureVersion { get; set; }

    /// <summary>
    ///     Number of events per type
    /// </summary>
    public uint NumberOfEventsPerType { get; set; }

    /// <summary>
    ///     Numbers of fouls per type
    /// </summary>
    public uint NumbersOfFoulsPerType { get; set; }

    /// <summary>
    ///     Card activity length
    /// </summary>
    public uint CardActivityLengthRange { get; set; }

    /// <summary>
    ///     Number of card vehicle records
    /// </summary>
    public uint NumberOfCardVehicleRecords { get; set; }

    /// <summary>
    ///     Number of card place records
    /// </summary>
    public uint NumberOfCardPlaceRecords { get; set; }

    /// <summary>
    ///     Number of GNSS records
    /// </summary>
    public uint NumberOfGNSSRecords { get; set; }

    /// <summary>
    ///     Number of specific condition records
    /// </summary>
    public uint NumberOfSpecificConditionRecords { get; set; }

    /// <summary>
    ///     Number of card vehicle unit records
    /// </summary>
    public uint NumberOfCardVehicleUnitRecords { get; set; }

    /// <summary>
    ///     Internal method to process data
    /// </summary>
    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        try
        {
            TypeOfTachographCardId = reader.ReadByte();
            if (!IsGen2)
            {
                CardStructureVersion = reader.ReadUInt16MsbFirst();
                NumberOfEventsPerType = reader.ReadByte();
                NumbersOfFoulsPerType = reader.ReadByte();
                CardActivityLengthRange = reader.ReadUInt16MsbFirst();
                NumberOfCardVehicleRecords = reader.ReadUInt16MsbFirst();
                NumberOfCardPlaceRecords = reader.ReadByte();
            }
            else
            {
                CardStructureVersion = reader.ReadUInt16MsbFirst();
                NumberOfEventsPerType = reader.ReadByte();
                NumbersOfFoulsPerType = reader.ReadByte();
                CardActivityLengthRange = reader.ReadUInt16MsbFirst();
                NumberOfCardVehicleRecords = reader.ReadUInt16MsbFirst();
                NumberOfCardPlaceRecords = reader.ReadUInt16MsbFirst();
                NumberOfGNSSRecords = reader.ReadUInt16MsbFirst();
                NumberOfSpecificConditionRecords = reader.ReadUInt16MsbFirst();
                // In some trimmed samples (e.g., G2v2 driver), the region may not include the
                // optional trailing 16-bit field. Only read it when the region length indicates presence
                // or when G2 content has been explicitly detected to avoid stream misalignment.
                if (GlobalHints.IsGen2v2Explicit || RegionLength >= 17)
                {
                    NumberOfCardVehicleUnitRecords = reader.ReadUInt16MsbFirst();
                }
            }
            GlobalHints.CardStructureVersion = (int)CardStructureVersion;
            GlobalHints.NumberOfCardPlaceRecords = (int)NumberOfCardPlaceRecords;
            GlobalHints.NumberOfGNSSRecords = (int)NumberOfGNSSRecords;
            GlobalHints.NumberOfCardVehicleRecords = (int)NumberOfCardVehicleRecords;
            GlobalHints.ActivityStructureLength = (int)CardActivityLengthRange;
            GlobalHints.NoOfEventsPerType = (int)NumberOfEventsPerType;
            GlobalHints.NoOfFaultsPerType = (int)NumbersOfFoulsPerType;
            GlobalHints.NoOfSpecificConditionRecords = (int)NumberOfSpecificConditionRecords;
            GlobalHints.NoOfCardVehicleUnitRecords = (int)NumberOfCardVehicleUnitRecords;
        }
        catch (Exception e)
        {
            // Fail safe: don't let malformed ApplicationIdentification abort the whole parse.
            // Log as a warning so callers can still inspect partial data if available.
            try
            {
                Diagnostics?.Warn(Name ?? "ApplicationIdentification", "ParseError", 0, $"Exception parsing ApplicationIdentification: {e.Message}");
            }
            catch { }
        }
    }
}
