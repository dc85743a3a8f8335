/*
 * Holds the string keys for integer parse hints as constants; each value equals the literal key
 * GlobalHints stores that hint under.
 */
namespace ZalroTo.CardReader.Core.Infrastructure;

public abstract class GlobalValues
{
    public const string NumberOfEventsPerType = "NumberOfEventsPerType";
    /// <summary>
    /// Keeps the "Fouls" spelling that GlobalHints also uses for the fault count.
    /// </summary>
    public const string NumbersOfFoulsPerType = "NumbersOfFoulsPerType";
    public const string NumberOfCardVehicleRecords = "NumberOfCardVehicleRecords";
    public const string NumberOfCardPlaceRecords = "NumberOfCardPlaceRecords";
    /// <summary>
    /// The value "ActivityStructureLength" is what gets looked up; the constant's name differs from
    /// it.
    /// </summary>
    public const string CardActivityLengthRange = "ActivityStructureLength";
    public const string NumberOfGnssRecords = "NumberOfGNSSRecords";
    public const string NumberOfSpecificConditionRecords = "NumberOfSpecificConditionRecords";
    public const string NumberOfBorderCrossingRecords = "NumberOfBorderCrossingRecords";
    public const string NumberOfLoadUnloadRecords = "NumberOfLoadUnloadRecords";
    public const string NumberOfLoadTypeEntryRecords = "NumberOfLoadTypeEntryRecords";
    public const string VuConfigurationLengthRange = "VuConfigurationLengthRange";
    public const string NumberOfCardVehicleUnitRecords = "NumberOfCardVehicleUnitRecords";
    public const string CardStructureVersion = "CardStructureVersion";
}
