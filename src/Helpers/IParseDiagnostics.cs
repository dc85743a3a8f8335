namespace ZalroTo.CardReader.Core.Helpers;
/// <summary>
/// Diagnostics interface for tracking unknown byte values during parsing.
/// Used to prevent silent defaulting of unknown bytes to known values.
/// </summary>
public interface IParseDiagnostics
{
    /// <summary>
    /// Record an unknown byte value encountered during parsing.
    /// </summary>
    void Warn(string region, string field, byte rawValue, string message);

    /// <summary>
    /// All unknown byte warnings encountered during parsing.
    /// </summary>
    IReadOnlyList<ParseWarning> Warnings { get; }

    /// <summary>Gen1 FaultsData NoOfFaults per type (from EF_FaultsData header).</summary>
    int? NoOfFaultsPerType { get; set; }

    /// <summary>
    /// From EF_VehiclesUsed header Gen1: NoOfCardVehicleRecords, Gen2: NoOfCardVehicleUnitRecords.
    /// </summary>
    int? NoOfCardVehicleUnitRecords { get; set; }

    /// <summary>Gen2 ActivityStructureLength from CardDriverActivity File Header (offset 2-3, 0 for Gen1).</summary>
    int? ActivityStructureLength { get; set; }


    /// <summary>
    /// From Gen2 EF_LoadUnloadRecords File Header (NoOfLoadUnloadRecords).
    /// </summary>
    int? NoOfLoadUnloadRecords { get; set; }


    /// <summary>
    /// From Gen2 EF_LoadTypeEntryRecords File Header (NoOfLoadTypeEntryRecords).
    /// </summary>
    int? NoOfLoadTypeEntryRecords { get; set; }
}
