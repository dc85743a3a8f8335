/*
 * Tests the standalone region parsers: the directory of application templates, raw TLV reading,
 * the ATR info record and specific-condition records. The directory cases give the same input to
 * both the Regions parsers and their Models counterparts, which must agree. Inputs are byte arrays
 * built inline with the CardBytes helpers.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions;
using static ZalroTo.CardReader.Core.Tests.CardBytes;
using Models = ZalroTo.CardReader.Core.Regions.Models;

namespace ZalroTo.CardReader.Core.Tests;

public class StandaloneParserTests
{
    // Two application templates: TACHO with a label and a priority, SMRDT without a label.
    private static readonly byte[] Dir =
        [0x61, 0x12, 0x4F, 0x06, 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F, 0x50, 0x05, .. Text("TACHO", 5), 0x87, 0x01, 0x02,
         0x61, 0x08, 0x4F, 0x06, 0xFF, 0x53, 0x4D, 0x52, 0x44, 0x54];

    // The second template declares more inner bytes than it holds.
    private static readonly byte[] MalformedDir =
        [0x61, 0x08, 0x4F, 0x06, 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F, 0x61, 0x02, 0x4F, 0x09];

    // No template at the top level: inside another tag, a stray 0x61 with malformed TLV, then a template.
    private static readonly byte[] NestedDir =
        [0x70, 0x0E, 0x61, 0x02, 0x4F, 0x09, 0x61, 0x08, 0x4F, 0x06, 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F];

    [Fact]
    public void ParsesDirApplicationsAndLabels()
    {
        // The second template has no 0x50 label tag, yet a label is still expected, and its
        // missing 0x87 tag gives a null priority.
        Assert.Equal(
            [("FF544143484F", "TACHO", (int?)2), ("FF534D524454", "SMRDT", null)],
            DirFile.Parse(Dir).Applications.Select(a => (a.AidHex, a.Label, a.PriorityIndicator)));
        Assert.Equal(
            [("FF544143484F", "TACHO", (int?)2), ("FF534D524454", "SMRDT", null)],
            Models.DirFile.Parse(Dir).Applications.Select(a => (a.AidHex, a.Label, a.PriorityIndicator)));
    }

    [Fact]
    public void ReportsMalformedTlvInsteadOfThrowing()
    {
        var diagnostics = new MemoryParseDiagnostics();
        var models = new MemoryParseDiagnostics();

        // The second 0x61 wraps 4F 09, a tag claiming nine value bytes with none left, so parsing
        // keeps the first template and logs one warning.
        var apps = DirFile.Parse(MalformedDir, diagnostics).Applications;
        var modelApps = Models.DirFile.Parse(MalformedDir, models).Applications;

        Assert.Equal("TACHO", Assert.Single(apps).Label);
        Assert.Equal("TACHO", Assert.Single(modelApps).Label);
        Assert.Equal("innerTLV", Assert.Single(diagnostics.Warnings).Field);
        Assert.Equal("innerTLV", Assert.Single(models.Warnings).Field);
        // The only valid template here sits inside tag 0x70, after a malformed 0x61, so the parser
        // must search below the top level and skip the bad one.
        Assert.Equal("FF544143484F", Assert.Single(DirFile.Parse(NestedDir).Applications).AidHex);
        Assert.Equal("FF544143484F", Assert.Single(Models.DirFile.Parse(NestedDir).Applications).AidHex);
        // Length byte 0x85 says five length bytes follow; the bare reader throws here, unlike the
        // directory parsers, which report and carry on.
        Assert.Throws<InvalidDataException>(() => new TlvReader([0x61, 0x85, 1, 2, 3, 4, 5]).EnumerateTopLevel().ToList());
    }

    [Fact]
    public void ReadsTlvShortAndLongLengths()
    {
        // 0x82 means two length bytes follow: 0x01, 0x02 give 258, matched by 258 zero bytes.
        byte[] data = [0x4F, 0x02, 1, 2, 0x73, 0x82, 0x01, 0x02, .. new byte[0x0102]];

        var items = new TlvReader(data).EnumerateTopLevel().ToList();

        Assert.Equal([(0x4F, 2), (0x73, 0x0102)], items.Select(i => ((int)i.Tag, i.Value.Length)));
        // GetFirstInnerValue scans the bytes passed to it, not the reader's empty data, and skips
        // the 0x50 item to reach 0x4F.
        Assert.Equal([1, 2], new TlvReader([]).GetFirstInnerValue([0x50, 0x01, 9, 0x4F, 0x02, 1, 2], 0x4F));
    }

    [Fact]
    public void ParsesAtrInfoFromBytesAndFromParts()
    {
        // The third byte is the generation code (3 maps to Gen2v2), and the bytes after the fourth
        // become the historical hex.
        var atr = AtrInfoFile.Parse([1, 2, 3, 4, 0xAB, 0xCD]);
        var model = Models.AtrInfoFile.Parse([1, 2, 2, 4]);

        Assert.Equal((1, 2, "Gen2v2", 4, "ABCD"), (atr.FileStructureVersion, atr.CardType, atr.CardGenerationName, atr.CardProfile, atr.AtrHistoricalHex));
        Assert.Equal(("Gen2", ""), (model.CardGenerationName, model.AtrHistoricalHex));
        // A null historical array is accepted, and an unmapped generation such as 9 gives Unknown.
        Assert.Equal("Gen1", AtrInfoFile.FromParts(1, 1, 1, 0, null!).CardGenerationName);
        Assert.Equal("Unknown", Models.AtrInfoFile.FromParts(1, 1, 9, 0, [0x12, 0xAB]).CardGenerationName);
    }

    [Fact]
    public void ParsesSpecificConditionRecords()
    {
        // Each record is a four-byte seconds count from the Unix epoch plus a type byte; the final
        // two bytes form no whole record and yield none.
        byte[] data = [.. U32(1_000_000), 2, .. U32(2_000_000), 7, 0, 0];

        var records = SpecificConditionsFile.Parse(data, 5).Records;

        Assert.Equal(
            [(DateTime.UnixEpoch.AddSeconds(1_000_000), SpecificConditionType.OutOfScope),
             (DateTime.UnixEpoch.AddSeconds(2_000_000), SpecificConditionType.RFU)],
            records.Select(r => (r.EntryTimeUtc, r.ConditionType)));
    }
}
