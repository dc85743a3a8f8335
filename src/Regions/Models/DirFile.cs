using System;
using System.Collections.Generic;
using System.IO;
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.Regions.Models;

public sealed record DirApplication(
    string AidHex,
    string Label,
    int? PriorityIndicator = null,
    byte[]? DiscretionaryData = null
);

public sealed class DirFile
{
    public IReadOnlyList<DirApplication> Applications { get; }
    public DirFile(IReadOnlyList<DirApplication> apps) => Applications = apps;

    public static DirFile Parse(byte[] data, IParseDiagnostics? diagnostics = null)
    {
        // EF.DIR structure per ISO 7816: Application Template records
        // Tag 0x61 (Application Template) containing:
        //   - Tag 0x4F (AID)
        //   - Tag 0x50 (Application Label) - optional
        //   - Tag 0x87 (Priority Indicator) - optional
        //   - Tag 0x73 (Discretionary Data) - optional

        var apps = new List<DirApplication>();
        var top = new TlvReader(data);

        try
        {
            foreach (var (tag, value) in top.EnumerateTopLevel())
            {
                    if (tag == 0x61)
                    {
                        var r = new TlvReader(value);
                        byte[]? aid = null, label = null, disc = null;
                        int? prio = null;

                        try
                        {
                            foreach (var (t, v) in r.EnumerateTopLevel())
                            {
                    switch (t)
                    {
                        case 0x4F: aid = v; break;
                        case 0x50: label = v; break;
                        case 0x87: 
                            // Priority indicator is little-endian int
                            int p = 0;
                            for (int i = v.Length - 1; i >= 0; i--) 
                                p = (p << 8) | v[i];
                            prio = p; 
                            break;
                        case 0x73: disc = v; break;
                    }
                            }
                        }
                        catch (InvalidDataException ex)
                        {
                            diagnostics?.Warn(
                                region: "EF.DIR",
                                field: "innerTLV",
                                rawValue: 0,
                                message: $"Malformed inner TLV ignored: {ex.Message}");
                            continue; // skip this AID entry
                        }

                        if (aid is not null)
                        {
                            string aidHex = BitConverter.ToString(aid).Replace("-", "");
                            string lbl;
                            if (label is not null && label.Length > 0)
                            {
                                try { lbl = System.Text.Encoding.ASCII.GetString(label).Trim('\0', ' '); } catch { lbl = string.Empty; }
                            }
                            else
                            {
                                // Try to recognize TACHO application labels even when EF.DIR lacks explicit 'P' (Application Label) tags.
                                // Common TACHO application names are "TACHO" and "SMRDT".
                                if (string.Equals(aidHex, "FF544143484F", StringComparison.OrdinalIgnoreCase))
                                    lbl = "TACHO";
                                else if (string.Equals(aidHex, "FF534D524454", StringComparison.OrdinalIgnoreCase))
                                    lbl = "SMRDT";
                                else
                                    lbl = string.Empty;
                            }

                            apps.Add(new DirApplication(aidHex, lbl, prio, disc));
                        }
                    }
            }
        }
        catch (InvalidDataException ex)
        {
            diagnostics?.Warn(
                region: "EF.DIR",
                field: "topLevelTLV",
                rawValue: 0,
                message: $"Top-level TLV parsing failed: {ex.Message}");
        }

        // Post-process: some cards include AID tag (0x4F) but omit the human-readable label (tag 0x50).
        // Try to infer the label from the 5-byte suffix for well-known TACHO applications.
        for (int i = 0; i < apps.Count; i++)
        {
            var a = apps[i];
            if (string.IsNullOrWhiteSpace(a.Label) && !string.IsNullOrWhiteSpace(a.AidHex))
            {
                    if (a.AidHex.StartsWith("FF"))
                {
                    // If last 10 hex chars (5 bytes) match known labels, set label accordingly
                    string label = string.Empty;
                    if (a.AidHex.EndsWith("544143484F")) label = "TACHO";
                    else if (a.AidHex.EndsWith("534D524454")) label = "SMRDT";

                    if (!string.IsNullOrEmpty(label))
                    {
                        apps[i] = new DirApplication(a.AidHex, label, a.PriorityIndicator, a.DiscretionaryData);
                    }
                }
            }
        }

        // If TlvReader couldn't parse the top-level structure, fall back
        // to a pragmatic scan: search for embedded 0x61 containers and extract AID/label from them.
        if (apps.Count == 0)
        {
            for (int i = 0; i + 2 < data.Length; i++)
            {
                if (data[i] == 0x61)
                {
                    int len = data[i + 1];
                    if (len >= 0 && i + 2 + len <= data.Length)
                    {
                        var inner = new byte[len];
                        Array.Copy(data, i + 2, inner, 0, len);
                        var r = new TlvReader(inner);

                        byte[]? aidVal = null, labelVal = null, discVal = null;
                        int? prio = null;

                        try
                        {
                            foreach (var (tt, vv) in r.EnumerateTopLevel())
                            {
                                switch (tt)
                                {
                                    case 0x4F: aidVal = vv; break;
                                    case 0x50: labelVal = vv; break;
                                    case 0x87:
                                        int p2 = 0;
                                        for (int k = 0; k < vv.Length; k++) p2 = (p2 << 8) | vv[k];
                                        prio = p2; break;
                                    case 0x73: discVal = vv; break;
                                }
                            }
                        }
                        catch (InvalidDataException)
                        {
                            continue; // not a template: go on scanning
                        }

                        if (aidVal is not null)
                        {
                            string aidHex = BitConverter.ToString(aidVal).Replace("-", "");
                            string lbl = labelVal is not null && labelVal.Length > 0
                                ? System.Text.Encoding.ASCII.GetString(labelVal).Trim('\0', ' ')
                                : string.Empty;
                            apps.Add(new DirApplication(aidHex, lbl, prio, discVal));
                            i += 1 + len;
                        }
                    }
                }
            }
        }

        // Final pragmatic fallback: scan raw bytes for the common AID TLV pattern
        // 61 08 4F 06 AID(6) [ ... ] and synthesize DirApplication entries.
        if (apps.Count == 0 && data is not null && data.Length >= 10)
        {
            for (int i = 0; i + 10 <= data.Length; i++)
            {
                if (data[i] == 0x61 && data[i + 1] == 0x08 && data[i + 2] == 0x4F && data[i + 3] == 0x06 && data[i + 4] == 0xFF)
                {
                    // parse 6-byte AID
                    if (i + 10 > data.Length) break;
                    var aidBytes = new byte[6];
                    Array.Copy(data, i + 4, aidBytes, 0, 6);
                    string aidHex = BitConverter.ToString(aidBytes).Replace("-", "");
                    // try to recognize known labels based on suffix
                    string label = string.Empty;
                    if (string.Equals(aidHex, "FF544143484F", StringComparison.OrdinalIgnoreCase)) label = "TACHO";
                    else if (string.Equals(aidHex, "FF534D524454", StringComparison.OrdinalIgnoreCase)) label = "SMRDT";

                    apps.Add(new DirApplication(aidHex, label, null, null));
                    i += 9; // advance past this entry
                }
            }
        }

        return new DirFile(apps);
    }
}
