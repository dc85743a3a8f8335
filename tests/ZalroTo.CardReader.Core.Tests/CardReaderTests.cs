/*
 * Drives the public read paths end to end on cards built with CardBytes: by file path, by stream
 * through DriverCardReaderManager, and through DriverCardProcessor directly to inspect
 * diagnostics. The remaining tests check identity fields, refusal of a card without an
 * identification block, the descriptor list in card order, skipping of unknown blocks and stopping
 * at a truncated region.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions;
using static ZalroTo.CardReader.Core.Tests.CardBytes;

namespace ZalroTo.CardReader.Core.Tests;

public class CardReaderTests
{
    [Fact]
    public void ReadsACardFileByPath()
    {
        // The file is removed in finally, so a failed assertion leaves nothing behind.
        var path = Path.GetTempFileName();
        try
        {
            File.WriteAllBytes(path, Identity().ToArray());

            // The id joins the 14-character identification without its padding spaces and the two
            // index characters.
            Assert.Equal("DF000012345601", CardReader.ReadFromFile(path).DriverCardId);
            Assert.Equal("DF000012345601", new CardReader(path).Read().DriverCardId);
            // A whitespace-only path is rejected by the constructor, before any read.
            Assert.Throws<ArgumentNullException>(() => new CardReader(" "));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void ReadsACardFromAStreamAndClosesItUnlessAskedNotTo()
    {
        Assert.Throws<InvalidOperationException>(() => new DriverCardReaderManager().GetDriverCard());

        var manager = new DriverCardReaderManager();
        var open = Identity().ToStream();
        // The same manager is reused; with leaveOpen the caller's stream stays readable, and
        // without it the stream is closed, as the second call checks.
        manager.Process(open, leaveOpen: true);
        Assert.True(open.CanRead);
        Assert.Equal("DF000012345601", manager.GetDriverCard().DriverCardId);

        var closed = Identity().ToStream();
        manager.Process(closed);
        Assert.False(closed.CanRead);
    }

    [Fact]
    public void ReadsCardHolderAndLicenceIdentity()
    {
        var card = Identity().Read();

        // DriverId is the licence number with its 16-byte padding kept.
        Assert.Equal("B072RRE2I55     ", card.DriverId);
        // Taken from the 0x050E block: Day2 plus eight hours.
        Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0, DateTimeKind.Utc), card.LastCardDownload);
        var ident = card.Identity!.CardIdentification;
        Assert.Equal((uint)NationNumeric.Germany, ident.CardIssuingMemberState);
        Assert.Equal("KBA", ident.CardIssuingAuthorityName);
        Assert.Equal(new DateTime(2020, 1, 2, 0, 0, 0, DateTimeKind.Utc), ident.CardIssueDate);
        // Issue and expiry are the first and third time fields of the identification block; the
        // second is not checked.
        Assert.Equal(new DateTime(2025, 1, 2, 0, 0, 0, DateTimeKind.Utc), ident.CardExpiryDate);
        var holder = card.Identity.DriverCardHolderIdentification;
        Assert.Equal("MUSTERMANN", holder.CardHolderSurname);
        Assert.Equal("ŁUCJA", holder.CardHolderFirstNames); // code page 2: ISO/IEC 8859-2
        Assert.Equal(new DateTime(1980, 5, 15), holder.CardHolderBirthDate);
        Assert.Equal("de", holder.CardHolderPreferredLanguage);
        Assert.Equal("Stadt Koeln", card.LicenseInfo!.DrivingLicenseIssuingAuthority);
        Assert.Equal((uint)NationNumeric.Germany, card.LicenseInfo.DrivingLicenseIssuingNation);
    }

    [Fact]
    public void ACardWithoutIdentificationIsRefused()
    {
        var card = new CardBytes().Block(0x0521, 0, Name("Stadt Koeln"), B(10), Text("B072RRE2I55", 16));

        Assert.Throws<InvalidOperationException>(() => card.Read());
    }

    [Fact]
    public void ListsEveryRegionInCardOrderWithItsFidAndGeneration()
    {
        // Signature blocks get no descriptor, so the 31 blocks of Sample give 29 entries.
        var card = Sample().Read();

        Assert.Equal(
            ["0x0520", "0x0521", "0x050E", "0x0002", "0x0005", "0x2F00", "0x2F01", "0x0006", "0xC100", "0x0501",
             "0x0502", "0x0503", "0x0504", "0x0505", "0x0506", "0x0507", "0x0508", "0x0501", "0x0525", "0x0522",
             "0x0523", "0x0524", "0x0526", "0x0527", "0x0528", "0x0529", "0x0530", "0x0540", "0x0505"],
            card.Descriptors.Select(d => d.Fid));
        // Index 16 is the last Gen1 block (0x0508); index 17 is the 0x0501 block of type 2.
        Assert.Equal(RegionVersion.Gen1, card.Descriptors[16].Version);
        Assert.Equal(RegionVersion.Gen2, card.Descriptors[17].Version);
        Assert.Equal(card.Descriptors.Select(d => d.ParsedRegion), card.Regions);
        Assert.Same(card.Regions.OfType<CardPlaceDailyWorkPeriod>().Single(), card.GetRegion<CardPlaceDailyWorkPeriod>());
        Assert.Same(card.CardVehiclesUsedRegion, card.GetRegion<CardVehiclesUsed>());
    }

    [Fact]
    public void SkipsUnknownBlocksWithAWarningAndReadsTheRest()
    {
        var bytes = new CardBytes()
            .Block(0x0999, 0, B(1, 2, 3))     // unknown FID
            .Block(0x0502, 7, B(1, 2, 3, 4))  // unknown block type
            .Block(0x0509, 1, B(0xAA))        // signature of no region read
            .ToArray().Concat(Identity().ToArray()).ToArray();
        // Built directly with an in-memory diagnostics sink so the warnings can be inspected.
        var processor = new DriverCardProcessor(
            new CustomBinaryReader(new MemoryStream(bytes), false), new ParseContext(new MemoryParseDiagnostics()));

        processor.Process();

        Assert.Contains(processor.Diagnostics.Warnings, w => w.Field == "UnknownFID");
        // RawValue carries the unrecognised type byte.
        Assert.Contains(processor.Diagnostics.Warnings, w => w.Field == "UnknownRegionType" && w.RawValue == 7);
        // The three bad blocks leave a single InvalidRegion at the front, and the identity blocks
        // after them still parse.
        Assert.Equal(
            [typeof(InvalidRegion), typeof(Identification), typeof(DrivingLicenseInfo), typeof(CardDownloads)],
            processor.Data().Select(r => r.GetType()));
    }

    [Fact]
    public void StopsAtATruncatedRegionAndKeepsWhatWasRead()
    {
        // The application identification sets to 2 the field Sample sets to 1, while the 0x0505
        // block holds one 33-byte record, so reading stops at the block end with one vehicle kept.
        var card = Identity()
            .Block(0x0501, 0, B(1), U16(0), B(0, 0), U16(0), U16(2), B(0))
            .Block(0x0505, 0, U16(0), U24(1000), U24(1250), Time(Day1), Time(Day1),
                Registration(10, "K-AB 123"), Bcd2(17))
            .Read();

        Assert.Single(card.Vehicles);
    }
}
