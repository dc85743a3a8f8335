using System.Collections.Concurrent;
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.RegionModel;

/// <summary>
/// Context that travels with an individual card parse. Stores parse hints for a single
/// card's parsing without relying on static/global state. Each card parse creates a new
/// instance, preventing cross-card contamination of parse parameters.
/// </summary>
public class ParseContext
{
    private readonly ConcurrentDictionary<string, string> _hints = new();

    /// <summary>
    /// Optional diagnostics sink for per-file parse runs.
    /// </summary>
    public IParseDiagnostics? Diagnostics { get; set; }

    /// <summary>
    /// Initialises the parse context. <paramref name="diagnostics"/> sets the per-file diagnostics sink.
    /// Additional hints are registered via <see cref="SetHint"/> after construction,
    /// allowing callers to configure only the hints they need.
    /// </summary>
    public ParseContext(IParseDiagnostics? diagnostics)
    {
        Diagnostics = diagnostics;
    }

    /// <summary>Gets the value of a hint by its key, or <c>null</c> if not set.</summary>
    public int? GetHint(string key) =>
        _hints.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : null;

    /// <summary>Sets the value of a hint; passing <c>null</c> removes the hint.</summary>
    public void SetHint(string key, int? value)
    {
        if (value.HasValue)
            _hints[key] = value.Value.ToString();
        else
            _hints.TryRemove(key, out _);
    }
}
