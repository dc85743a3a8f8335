/*
 * Process-wide store of integer parse hints, exposed as static properties over one
 * ConcurrentDictionary. Each value is kept as its decimal string; ReadInt parses it back and
 * WriteInt stores it or, for null, removes the key, so null means unset. Two pairs of properties
 * share a key and are aliases of each other. Generation and IsGen2v2Explicit are computed on each
 * read from CardStructureVersion. Because the store is static, a value written while parsing one
 * card stays visible to later parses until it is overwritten or set to null.
 */
using System.Collections.Concurrent;
using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.RegionModel;

/// <summary>
/// Static (singleton) hints used by non-contextual parsers (e.g. SpecificConditions).
/// Simple, thread-safe KV store.
/// </summary>
public static class GlobalHints
{
    /// <summary>
    /// Keys are the fixed strings used by the properties below, each matching a GlobalValues
    /// constant.
    /// </summary>
    private static readonly ConcurrentDictionary<string, string> _store = new();

    /// <summary>
    /// A missing key and text that int.TryParse rejects both come back as null; a stored "466"
    /// reads as 466.
    /// </summary>
    private static int? ReadInt(string key) =>
        _store.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : null;

    /// <summary>
    /// Null deletes the entry instead of storing a marker.
    /// </summary>
    private static void WriteInt(string key, int? value)
    {
        if (value.HasValue)
            _store[key] = value.Value.ToString();
        else
            _store.TryRemove(key, out _);
    }

    /// <summary>Number of card place records.</summary>
    public static int? NumberOfCardPlaceRecords
    {
        get => ReadInt("NumberOfCardPlaceRecords");
        set => WriteInt("NumberOfCardPlaceRecords", value);
    }

    /// <summary>EF_GNSS_Places.NoOfGnssRecords (number of GNSS records present in DDD file).</summary>
    public static int? NumberOfGNSSRecords
    {
        get => ReadInt("NumberOfGNSSRecords");
        set => WriteInt("NumberOfGNSSRecords", value);
    }

    /// <summary>EF_Tachograph_Card ArrayOfCardVehicleRecords size.</summary>
    public static int? NumberOfCardVehicleRecords
    {
        get => ReadInt("NumberOfCardVehicleRecords");
        set => WriteInt("NumberOfCardVehicleRecords", value);
    }

    /// <summary>EF_Card_Activity :Size field (len of bytes).</summary>
    public static int? ActivityStructureLength
    {
        // The key is "ActivityStructureLength", the value of GlobalValues.CardActivityLengthRange,
        // not of a constant with that name.
        get => ReadInt("ActivityStructureLength");
        set => WriteInt("ActivityStructureLength", value);
    }

    /// <summary>EF_EventsData.NoOfEventsPerType used by Events and SpecificConditions parsers.</summary>
    public static int? NoOfEventsPerType
    {
        get => ReadInt("NumberOfEventsPerType");
        set => WriteInt("NumberOfEventsPerType", value);
    }

    /// <summary>EF_FaultData.NoOfFaultsPerType used by Fault and SpecificConditions parsers.</summary>
    public static int? NoOfFaultsPerType
    {
        // The key is spelled "NumbersOfFoulsPerType", exactly as
        // GlobalValues.NumbersOfFoulsPerType; any other spelling would read a different, unset
        // entry.
        get => ReadInt("NumbersOfFoulsPerType");
        set => WriteInt("NumbersOfFoulsPerType", value);
    }

    /// <summary>Global border crossing record count.</summary>
    public static int? NoOfBorderCrossingRecords
    {
        get => ReadInt("NumberOfBorderCrossingRecords");
        set => WriteInt("NumberOfBorderCrossingRecords", value);
    }

    /// <summary>Global load/unload record count.</summary>
    public static int? NoOfLoadUnloadRecords
    {
        get => ReadInt("NumberOfLoadUnloadRecords");
        set => WriteInt("NumberOfLoadUnloadRecords", value);
    }

    /// <summary>Global load type entry record count.</summary>
    public static int? NoOfLoadTypeEntryRecords
    {
        get => ReadInt("NumberOfLoadTypeEntryRecords");
        set => WriteInt("NumberOfLoadTypeEntryRecords", value);
    }

    /// <summary>EF_Application_Identification VuConfLengthRange.</summary>
    public static int? VuConfigurationLength
    {
        // Stored under "VuConfigurationLengthRange", not under the property name.
        get => ReadInt("VuConfigurationLengthRange");
        set => WriteInt("VuConfigurationLengthRange", value);
    }

    /// <summary>
    /// Writing this changes Generation and IsGen2v2Explicit, which have no storage of their own.
    /// </summary>
    public static int? CardStructureVersion
    {
        get => ReadInt("CardStructureVersion");
        set => WriteInt("CardStructureVersion", value);
    }

    /// <summary>Explicit Gen2 v2 flag (true when CardStructureVersion == 257/0x0101).</summary>
    public static bool IsGen2v2Explicit => CardStructureVersion == 0x0101;

    /// <summary>Derived generation determined solely by CardStructureVersion value.</summary>
    public static CardGeneration Generation
    {
        get
        {
            var ver = CardStructureVersion;
            if (ver is null) return CardGeneration.Unknown;
            // Example: 0x0100 (256) gives Gen2_V1, 0x0101 (257) gives Gen2_V2 and 0 gives Gen1;
            // any other number, such as 0x0200, gives Unknown, as does an unset version.
            return ver switch
            {
                0x0100 => CardGeneration.Gen2_V1,
                0x0101 => CardGeneration.Gen2_V2,
                0x0000 => CardGeneration.Gen1,
                _ => CardGeneration.Unknown
            };
        }
    }

    // Semantic property aliases.
    public static int? NoOfPlacesAuthenticationRecords
    {
        // Same key as NumberOfCardPlaceRecords, so writing either property changes what both
        // return.
        get => ReadInt("NumberOfCardPlaceRecords");
        set => WriteInt("NumberOfCardPlaceRecords", value);
    }

    public static int? NoOfGnssPlacesAuthenticationRecords
    {
        // Shares the "NumberOfGNSSRecords" key with NumberOfGNSSRecords.
        get => ReadInt("NumberOfGNSSRecords");
        set => WriteInt("NumberOfGNSSRecords", value);
    }

    public static int? NoOfCardVehicleUnitRecords
    {
        get => ReadInt("NumberOfCardVehicleUnitRecords");
        set => WriteInt("NumberOfCardVehicleUnitRecords", value);
    }

    public static int? NoOfSpecificConditionRecords
    {
        get => ReadInt("NumberOfSpecificConditionRecords");
        set => WriteInt("NumberOfSpecificConditionRecords", value);
    }
}
