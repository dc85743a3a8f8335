/*
 * Turns the bytes of an EF.DIR file into a DirFile listing application entries, each with its AID
 * as hex, a label, an optional priority and optional discretionary bytes. Parse first walks
 * top-level 0x61 templates with TlvReader, then fills missing labels for two known AID tails. Only
 * if that finds nothing does it scan the raw bytes for 0x61 templates with a one-byte length, and
 * if that also finds nothing, for one fixed 10-byte template pattern. An InvalidDataException from
 * malformed TLV goes to the optional diagnostics as a warning instead of being thrown.
 */
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.Regions;

/// <summary>
/// AidHex is uppercase hex with no separators; PriorityIndicator and DiscretionaryData stay null
/// when their tags are absent.
/// </summary>
public sealed record DirApplication(string AidHex, string Label, int? PriorityIndicator = null, byte[]? DiscretionaryData = null);

public class DirFile
{
    public IReadOnlyList<DirApplication> Applications { get; }

    /// <summary>
    /// Keeps the given list itself, without copying it.
    /// </summary>
    public DirFile(IReadOnlyList<DirApplication> apps)
    {
        Applications = apps;
    }

    public static DirFile Parse(byte[] data, IParseDiagnostics? diagnostics = null)
    {
        var apps = new List<DirApplication>();
        // EF.DIR contains one or more application templates. Each template is 0x61 LL AID PX DD ... 
        var reader = new TlvReader(data);
        try
        {
            foreach (var (tag, val) in reader.EnumerateTopLevel())
            {
                if (tag == 0x61)
                {
                    var inner = new TlvReader(val);
                    byte[]? aidBytes = null;
                    byte[]? labelBytes = null;
                    int? pri = null;
                    byte[]? disc = null;
                    try
                    {
                        foreach (var (t2, v2) in inner.EnumerateTopLevel())
                        {
                            // A repeated inner tag overwrites the earlier value. The priority
                            // bytes are accumulated from last to first, so 01 02 gives 0x0201 =
                            // 513.
                            if (t2 == 0x4F) aidBytes = v2;
                            else if (t2 == 0x50) labelBytes = v2;
                            else if (t2 == 0x87) { int acc=0; for(int i=v2.Length-1;i>=0;i--) acc=(acc<<8)|v2[i]; pri = acc; }
                            else if (t2 == 0x73) disc = v2;
                        }
                    }
                    catch (System.IO.InvalidDataException ex)
                    {
                        // A malformed inner TLV drops the whole template, and continue moves on to
                        // the next top-level element.
                        diagnostics?.Warn("EF.DIR", "innerTLV", 0, $"Malformed inner TLV ignored: {ex.Message}");
                        continue;
                    }

                    if (aidBytes != null)
                    {
                        // BitConverter gives "AB-CD" style text, and removing the dashes yields
                        // "ABCD", the uppercase form that the case-sensitive StartsWith and
                        // EndsWith checks further down depend on.
                        var aidHex = BitConverter.ToString(aidBytes).Replace("-", "");
                        string label = string.Empty;
                        if (labelBytes != null && labelBytes.Length > 0)
                        {
                            // NUL and space padding is trimmed, so a label made only of padding
                            // ends up empty and may still be filled by the enrichment loop.
                            try { label = System.Text.Encoding.ASCII.GetString(labelBytes).Trim('\0',' '); } catch { label = string.Empty; }
                        }
                        else
                        {
                            // Try known AID mapping when DIR entry didn't include a label
                            if (string.Equals(aidHex, "FF544143484F", StringComparison.OrdinalIgnoreCase)) label = "TACHO";
                            else if (string.Equals(aidHex, "FF534D524454", StringComparison.OrdinalIgnoreCase)) label = "SMRDT";
                        }

                        // Templates without a 0x4F tag add no entry.
                        apps.Add(new DirApplication(aidHex, label, pri, disc));
                    }
                }
            }
        }
        catch (System.IO.InvalidDataException ex)
        {
            // Entries collected before the failure are kept.
            diagnostics?.Warn("EF.DIR", "topLevelTLV", 0, $"Top-level TLV parsing failed: {ex.Message}");
        }
        // Post-parse enrichment: if any AIDs start with FF but labels are missing, fill known tail patterns
        for (int i = 0; i < apps.Count; i++)
        {
            var a = apps[i];
            // Only entries from the TLV walk reach this loop, because the fallbacks run after it.
            // A new record replaces the old one because its properties are init-only.
            if (string.IsNullOrWhiteSpace(a.Label) && a.AidHex != null && a.AidHex.StartsWith("FF"))
            {
                string lbl = string.Empty;
                if (a.AidHex.EndsWith("544143484F")) lbl = "TACHO";
                else if (a.AidHex.EndsWith("534D524454")) lbl = "SMRDT";
                if (!string.IsNullOrEmpty(lbl))
                {
                    apps[i] = new DirApplication(a.AidHex, lbl, a.PriorityIndicator, a.DiscretionaryData);
                }
            }
        }

        // Heuristic fallback: scan entire data for embedded 0x61 templates using known AID prefixes
        // This catches cases where template is nested inside other TLV containers and wasn't matched
        if (apps.Count == 0)
        {
            // The loop runs only while a tag, a length and at least one more byte remain. The
            // length is a single byte taken as-is, so it ranges from 0 to 255.
            for (int i = 0; i + 2 < data.Length; i++)
            {
                if (data[i] == 0x61)
                {
                    int len = data[i + 1];
                    if (len < 0) continue;
                    if (i + 2 + len <= data.Length)
                    {
                        var inner = new byte[len];
                        Array.Copy(data, i + 2, inner, 0, len);
                        var itlv = new TlvReader(inner);
                        byte[]? aidBytes = null; byte[]? labelBytes = null; int? pri = null; byte[]? disc = null;
                        try
                        {
                            foreach (var (t2, v2) in itlv.EnumerateTopLevel())
                            {
                                // Here the priority bytes are accumulated from first to last, so
                                // 01 02 gives 0x0102 = 258.
                                if (t2 == 0x4F) aidBytes = v2;
                                else if (t2 == 0x50) labelBytes = v2;
                                else if (t2 == 0x87) { int val = 0; for (int q = 0; q < v2.Length; q++) val = (val << 8) | v2[q]; pri = val; }
                                else if (t2 == 0x73) disc = v2;
                            }
                        }
                        catch (System.IO.InvalidDataException)
                        {
                            continue; // not a template: go on scanning
                        }
                        if (aidBytes != null)
                        {
                            var aidHex = BitConverter.ToString(aidBytes).Replace("-", "");
                            string label = string.Empty;
                            if (labelBytes != null && labelBytes.Length > 0)
                            {
                                try { label = System.Text.Encoding.ASCII.GetString(labelBytes).Trim('\0', ' '); } catch { label = string.Empty; }
                            }
                            // Entries found here get no known-AID label, because the enrichment
                            // loop has already run. The skip below, together with the loop's i++,
                            // resumes just past the template: i = 5 and len = 8 resume at 15.
                            apps.Add(new DirApplication(aidHex, label, pri, disc));
                            // skip past this template to avoid duplicates
                            i += 2 + len - 1;
                        }
                    }
                }
            }

        }

        // Ultra-fallback: direct pattern 61 08 4F 06 FF ... anywhere in data (including inside other tags)
        if (apps.Count == 0 && data != null && data.Length >= 10)
        {
            // Each match needs ten bytes: the five fixed bytes checked below and five more AID
            // bytes. The six-byte AID is copied starting at the FF byte.
            for (int i = 0; i + 10 <= data.Length; i++)
            {
                // 61 08 4F 06 FF....(6 bytes AID)
                if (data[i] == 0x61 && data[i+1] == 0x08 && data[i+2] == 0x4F && data[i+3] == 0x06 && data[i+4] == 0xFF)
                {
                    if (i + 10 > data.Length) break;
                    var aid = new byte[6];
                    Array.Copy(data, i + 4, aid, 0, 6);
                    var aidHex = BitConverter.ToString(aid).Replace("-", "");
                    // Map known labels
                    string label = string.Empty;
                    if (string.Equals(aidHex, "FF544143484F", StringComparison.OrdinalIgnoreCase)) label = "TACHO";
                    else if (string.Equals(aidHex, "FF534D524454", StringComparison.OrdinalIgnoreCase)) label = "SMRDT";
                    // Entries from this pass carry no priority or discretionary data. With the
                    // skip of 9 and the loop's i++, scanning resumes right after the ten matched
                    // bytes.
                    apps.Add(new DirApplication(aidHex, label));
                    // Skip past
                    i += 9;
                }
            }
        }

        // The list may be empty, but the result is never null.
        return new DirFile(apps);
    }
}
