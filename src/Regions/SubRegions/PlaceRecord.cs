/*
 * Reads a place entry: the entry time, entry type, country and region bytes, a 24-bit odometer
 * and, when the global hint names a Gen2 card, a GNSS sub-record. Computed properties turn the raw
 * codes into an entry type name, the country's ISO code and display name, and a region name that
 * is given only for Spain.
 */
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class PlaceRecord : BaseSubRegion
{
    public PlaceRecord(CustomBinaryReader reader) : base(reader)
    {
    }

    public DateTime EntryTime { get; set; }

    public uint EntryTypeWorkPeriod { get; set; }

    public uint DailyWorkPeriodCountry { get; set; }

    public uint DailyWorkPeriodRegion { get; set; }

    public uint VehicleOdometer { get; set; }

    public EntryGNSSPlaceRecord EntryGNSSPlaceRecord { get; set; }

    public string EntryTypeName => EntryTypeMap.GetName((byte)EntryTypeWorkPeriod);

    /// <summary>
    /// Country codes above 255 are not looked up, so they give an empty ISO code and a "code:N"
    /// display name.
    /// </summary>
    public string DailyWorkPeriodCountryIso =>
        DailyWorkPeriodCountry > byte.MaxValue
            ? string.Empty
            : ((NationNumeric)DailyWorkPeriodCountry).ToIso();

    public string DailyWorkPeriodCountryName =>
        DailyWorkPeriodCountry > byte.MaxValue
            ? $"code:{DailyWorkPeriodCountry}"
            : ((NationNumeric)DailyWorkPeriodCountry).ToDisplayName();

    /// <summary>
    /// Region codes are named only when the country is Spain; any other country yields an empty
    /// string.
    /// </summary>
    public string DailyWorkPeriodRegionName =>
        DailyWorkPeriodCountry <= byte.MaxValue && (NationNumeric)DailyWorkPeriodCountry == NationNumeric.Spain
            ? ((SpainRegionNumeric)DailyWorkPeriodRegion).ToDisplayName()
            : string.Empty;

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        // The flag is read from GlobalHints at parse time, so it must be set before records are
        // read. It decides whether the GNSS bytes belong to this record, and therefore where the
        // next record starts.
        IsGen2 = GlobalHints.Generation is CardGeneration.Gen2_V1 or CardGeneration.Gen2_V2;

        EntryTime = reader.ReadTimeReal();

        EntryTypeWorkPeriod = reader.ReadByte();

        DailyWorkPeriodCountry = reader.ReadByte();

        DailyWorkPeriodRegion = reader.ReadByte();

        VehicleOdometer = reader.ReadUInt24LE();

        if (IsGen2)
        {
            EntryGNSSPlaceRecord = new EntryGNSSPlaceRecord(reader);
        }
    }
}
