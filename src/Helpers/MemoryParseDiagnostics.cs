namespace ZalroTo.CardReader.Core.Helpers;

/// <summary>
/// A record describing a single parse anomaly: which region, field, raw value, and message it concerned.
/// </summary>
/// <param name="Region">FID of the elementary file being parsed (e.g. "C100").</param>
/// <param name="Field">Field name within the region (e.g. "200-LastCardDownload").</param>
/// <param name="RawValue">Raw byte value that triggered the warning.</param>
/// <param name="Message">Human-readable description of the problem.</param>
public record ParseWarning(string Region, string Field, byte RawValue, string Message);

/// <summary>
/// In-memory per-file implementation of <see cref="IParseDiagnostics"/>.
/// A new instance is created for each file parse to prevent cross-file warning accumulation.
/// </summary>
public sealed class MemoryParseDiagnostics : IParseDiagnostics
{
    private readonly List<ParseWarning> _warnings = new();

    /// <summary>All warnings recorded since this instance was created.</summary>
    public IReadOnlyList<ParseWarning> Warnings => _warnings.AsReadOnly();

    /// <inheritdoc/>
    public void Warn(string region, string field, byte rawValue, string message)
    {
        lock (_warnings) { _warnings.Add(new ParseWarning(region, field, rawValue, message)); }
    }

    /// <summary>
    /// Declared fault count per type for the file being parsed.
    /// </summary>
    public int? NoOfFaultsPerType { get; set; }

    public int? NoOfCardVehicleUnitRecords { get; set; }

    /// <summary>
    /// Total byte length of the card activity block for the file being parsed.
    /// </summary>
    public int? ActivityStructureLength { get; set; }
    public int? NoOfLoadUnloadRecords { get; set; }
    public int? NoOfLoadTypeEntryRecords { get; set; }
}
