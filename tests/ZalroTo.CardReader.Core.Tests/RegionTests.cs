/*
 * Checks single region parsers on cards built with CardBytes, mostly through the full read path
 * and once by constructing a SubRegions parser on a positioned reader. Covered are the daily
 * activity ring in several layouts, event, fault, vehicle, place and control records, the Gen2
 * location, authentication, border and load regions with the counts gathered into the Gen2 extras,
 * and the card-level files with their signatures.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Regions;
using static ZalroTo.CardReader.Core.Tests.CardBytes;

namespace ZalroTo.CardReader.Core.Tests;

public class RegionTests
{
    [Theory]
    [InlineData("unwrapped")]
    [InlineData("wrapped")]
    [InlineData("newest across the end")]
    public void ReadsDailyActivityOldestFirstWithChainedChanges(string layout)
    {
        // 16 bytes with two changes; newest is 14 bytes with one.
        var oldest = DailyRecord(Day1, 1, (3, 480), (0, 600));
        var newest = DailyRecord(Day2, 2, (2, 420));
        // The first pointer is the oldest record's offset, the second the newest's. In the last
        // layout the ring is 30 bytes: oldest starts at 2, newest at 18, and newest's final two
        // bytes wrap round to offset 0.
        byte[] data = layout switch
        {
            "wrapped" => [.. U16(newest.Length), .. U16(0), .. newest, .. oldest],
            "newest across the end" => [.. U16(2), .. U16(2 + oldest.Length), .. newest[^2..], .. oldest, .. newest[..^2]],
            _ => [.. U16(0), .. U16(oldest.Length), .. oldest, .. newest],
        };

        var region = Identity().Block(0x0504, 0, data).Read().DriverActivityRegion;

        var records = region.CardActivityDailyRecords.ToList();
        // Every layout must come back oldest first.
        Assert.Equal([Day1, Day2], records.Select(r => r.RecordDate));
        var changes = records[0].ActivityChangeInfoRegions;
        // Activity 3 reads as driving, and minute 480 is 08:00 on the record's day.
        Assert.Equal(ActivityType.Driving, changes[0].Activity);
        Assert.Equal(Day1.AddHours(8), changes[0].Start);
        // A change ends where the next one starts.
        Assert.Equal(changes[1].Start, changes[0].End);
        // The last change of a day runs to the following midnight.
        Assert.Equal(Day2, changes[1].End);
    }

    [Fact]
    public void TheOlderActivityParserReadsItsOwnRegionOldestFirst()
    {
        // Regions.SubRegions reads the offsets and record lengths little-endian.
        static byte[] Le(byte[] r) => [r[1], r[0], r[3], r[2], .. r[4..10], r[11], r[10], .. r[12..]];
        // Le swaps the bytes of the two record lengths and of the 2-byte field after presence,
        // leaving the date, presence and change words as they were.
        var oldest = Le(DailyRecord(Day1, 1, (3, 480), (0, 600)));
        var newest = Le(DailyRecord(Day2, 2, (2, 420)));
        var card = Identity();
        var start = card.ToArray().Length;
        // Little-endian pointers: oldest at 2 and newest at 2 + 16 = 18, with the newest record
        // wrapping across the end as above.
        var bytes = card.Block(0x0504, 0, B(2, 0, 2 + oldest.Length, 0), newest[^2..], oldest, newest[..^2]).ToArray();
        var reader = new CustomBinaryReader(new MemoryStream(bytes), false);
        // The reader is set to the start of the 0x0504 block, bypassing the processor.
        reader.BaseStream.Position = start;

        var region = new Regions.SubRegions.CardDriverActivity(reader);

        Assert.Equal([Day1, Day2], region.CardActivityDailyRecords.Select(r => r.RecordDate));
    }

    [Fact]
    public void ReadsAsManyEventsAndFaultsAsDeclared()
    {
        var card = Sample().Read();

        // Sample's 0x0502 block holds two event records and its 0x0503 block one fault record.
        Assert.Equal([1u, 2u], card.Events.Select(e => e.EventType));
        var second = card.Events.Last();
        Assert.Equal(Day2.AddHours(9), second.EventBeginTime);
        Assert.Equal(Day2.AddHours(10), second.EventEndTime);
        Assert.Equal("AB-123-CD", second.EventVehicleRegistration.VehicleRegistrationNumber);
        var fault = Assert.Single(card.FaultsDataRegion.Faults);
        Assert.Equal(0x31, fault.FaultType);
        Assert.Equal(Day1.AddHours(1), fault.FaultEndTime);
        Assert.Equal("K-AB 123", fault.VehicleRegistration.VehicleRegistrationNumber);
    }

    [Fact]
    public void ReadsVehiclesUsedAndVehicleUnits()
    {
        var card = Sample().Read();

        var vehicle = Assert.Single(card.CardVehiclesUsedRegion.CardVehicleRecords);
        Assert.Equal(1000u, vehicle.VehicleOdometerBegin);
        Assert.Equal(1250u, vehicle.VehicleOdometerEnd);
        Assert.Equal(Day1.AddHours(8), vehicle.VehicleFirstUse);
        Assert.Equal(Day1.AddHours(18), vehicle.VehicleLastUse);
        Assert.Null(vehicle.VehicleIdentificationNumber);
        // card.Vehicles holds one entry although the card has both a Gen1 and a Gen2 vehicles-used
        // region.
        Assert.Equal("K-AB 123", Assert.Single(card.Vehicles).VehicleRegistrationNumber);
        // Records read under a Gen2 structure version carry a VIN.
        Assert.Equal("WDB9634031L123456", card.Regions.OfType<CardVehiclesUsed>().Last().CardVehicleRecords[0].VehicleIdentificationNumber);
        var unit = Assert.Single(card.VehiclesUnitsUsedRegion.VehicleUnitRecords);
        Assert.Equal(Day1.AddHours(8), unit.TimeStamp);
        Assert.Equal(0x21u, unit.ManufacturerCode);
        Assert.Equal(0x01020304u, unit.VuSoftwareVersion);
    }

    [Fact]
    public void ReadsPlacesCurrentUseLastControlAndSpecificConditions()
    {
        var card = Sample().Read();

        // Sample's 0x0506 block holds one record, whose place bytes read as ES and Madrid.
        var place = Assert.Single(card.GetRegion<CardPlaceDailyWorkPeriod>().PlaceRecords);
        Assert.Equal(Day1.AddHours(8), place.EntryTime);
        Assert.Equal("ES", place.DailyWorkPeriodCountryIso);
        Assert.Equal("Madrid", place.DailyWorkPeriodRegionName);
        Assert.Equal(1000u, place.VehicleOdometer);
        Assert.Equal(Day2.AddHours(7), card.CurrentUseRegion.SessionOpenTime);
        Assert.Equal("K-AB 123", card.CurrentUseRegion.VehicleRegistrationNumber);
        var control = card.ControlActivityDataRecordRegion;
        Assert.Equal(Day2.AddHours(12), control.ControlTime);
        Assert.Equal("DC00001234567800", control.ControlCardNumber);
        Assert.Equal("K-AB 123", control.ControlVehicleRegistration.VehicleRegistrationNumber);
        Assert.Equal(Day2, control.ControlDownloadPeriodEnd);
        var condition = Assert.Single(card.SpecificConditionsRegion.Records);
        // The record is compared by value.
        Assert.Equal(new SpecificConditionRecord(Day2.AddHours(6), SpecificConditionType.FerryTrain), condition);
    }

    [Fact]
    public void ReadsTheGnssPartOfPlaceRecordsOnAGen2Card()
    {
        // After this Gen2 application identification, each type 2 place record is 21 bytes: the
        // Gen1 fields, then a GNSS entry time and a 7-byte position.
        var places = Identity()
            .Block(0x0501, 2, B(1), U16(0x0100), B(2, 1), U16(200), U16(1), U16(2), U16(1), U16(1), U16(1))
            .Block(0x0506, 2, U16(1),
                Time(Day1.AddHours(8)), B(0, 28, 14), U24(1000), Time(Day1.AddHours(8)), Gps(1, 3_000_000, 600_000),
                Time(Day2.AddHours(8)), B(1, 28, 14), U24(1100), Time(Day2.AddHours(8)), Gps(1, 3_060_000, 660_000))
            .Read().GetRegion<CardPlaceDailyWorkPeriod>().PlaceRecords;

        Assert.Equal([(Day1.AddHours(8), 1000u), (Day2.AddHours(8), 1100u)], places.Select(p => (p.EntryTime, p.VehicleOdometer)));
        // Positions read at 60,000 units per degree: 3_060_000 gives 51.0.
        Assert.Equal(51.0, places[1].EntryGNSSPlaceRecord.GeoCoordinates.Latitude);
    }

    [Fact]
    public void ReadsGen2LocationDataAndSumsItIntoGen2Extras()
    {
        var card = Sample().Read();

        var gnss = card.GnssPlacesRegion;
        // The leading U16(1) of 0x0524 marks record 1 as newest, so newest first gives 1100 then
        // 1000.
        Assert.Equal([1100u, 1000u], gnss.EnumerateNewestFirst().Select(r => r.Odometer));
        Assert.Equal([1000u, 1100u], gnss.EnumerateOldestFirst().Select(r => r.Odometer));
        // -3_060_000 is sign-extended by ReadGPS, giving -51.0.
        Assert.Equal(-51.0, gnss.EnumerateNewestFirst().First().LatitudeDeg); // southern hemisphere
        // Status byte 1 reads as Authenticated and byte 0 as NotAuthenticated, as the 0x0527 pair
        // shows next.
        Assert.Equal(AuthStatus.Authenticated, ((PlacesAuthentication)card.PlacesAuthenticationRegion).Records[0].AuthenticationStatus);
        Assert.Equal(
            [AuthStatus.Authenticated, AuthStatus.NotAuthenticated],
            card.GnssPlacesAuthenticationRegion.EnumerateNewestFirst().Select(r => r.AuthenticationStatus));
        var crossing = Assert.Single(card.BorderCrossingRegion.Records);
        // Country bytes 10 left and 9 entered, odometer from the final U32.
        Assert.Equal((10, 9, 1200u), (crossing.CountryLeft, crossing.CountryEntered, crossing.VehicleOdometerKm));
        var load = Assert.Single(card.LoadUnloadEntriesRegion.Records);
        // Operation byte 2 reads as Unload, and 3_000_000 gives 50.0 degrees.
        Assert.Equal((OperationType.Unload, 1150u, 50.0), (load.OperationType, load.VehicleOdometerKm, load.Gnss.GPSCoordinates!.Latitude));
        Assert.Equal(LoadType.Goods, Assert.Single(card.LoadTypeEntriesRegion.EnumerateOldestFirst()).LoadType);
        Assert.Equal([7, 8, 9], card.VuConfigurationRegion.Payload);

        // The Gen2 extras hang off the descriptor of the Gen2 application identification.
        var extras = card.Descriptors.Single(d => d.ParsedRegion is DriverCardApplicationIdentificationG2).Gen2!;
        // Counts as declared in the 0x0525 block.
        Assert.Equal((1, 1, 1, 3), (extras.NoOfBorderCrossingRecords, extras.NoOfLoadUnloadRecords, extras.NoOfLoadTypeEntryRecords, extras.VuConfigurationLength));
        // Counts of the records actually read; GNSS places and their authentication hold two each.
        Assert.Equal((1, 1, 1, 2, 2), (extras.BorderCrossingsCount, extras.LoadUnloadCount, extras.LoadTypeEntriesCount, extras.GnssPlacesCount, extras.GnssPlacesAuthCount));
        Assert.True(extras.ContainsAuthenticationRecords);
        Assert.Equal([7, 8, 9], extras.VuConfigurationBlob);
    }

    [Fact]
    public void ReadsBorderCrossingsOnlyToTheirRegionEnd()
    {
        // The crossing region is read only to its block end, so the load/unload block after it
        // starts in the right place and yields odometer 1150.
        var card = Identity()
            .Block(0x0525, 2, U16(8), U16(5), U16(1), U16(1), U16(3)) // 5 crossings declared, 1 held
            .Block(0x0528, 2, U16(0), B(10, 9), Time(Day2.AddHours(11)), Time(Day2.AddHours(11)), B(5),
                B(1, 2, 3, 4, 5, 6), B(1), U32(1200))
            .Block(0x0529, 2, U16(0), B(2), Time(Day2.AddHours(10)), Time(Day2.AddHours(10)),
                Gps(3, 3_000_000, 600_000), B(1), U24(1150))
            .Read();

        Assert.Single(card.BorderCrossingRegion.Records);
        Assert.Equal(1150u, Assert.Single(card.LoadUnloadEntriesRegion.Records).VehicleOdometerKm);
    }

    [Fact]
    public void ReadsCardLevelFilesAndAttachesSignaturesToTheRegionTheyFollow()
    {
        var card = Sample().Read();

        var icc = card.CardIccIdentificationRegion;
        Assert.Equal((0x01020304u, (byte)12, (byte)23), (icc.ExtendedSerialNumber.SerialNumber, icc.ExtendedSerialNumber.Month, icc.ExtendedSerialNumber.Year));
        // The approval number keeps its space padding.
        Assert.Equal("e1-0042 ", icc.ApprovalNumber.SerialNumber);
        // The IC identifier comes from the last two bytes of the 0x0002 block.
        Assert.Equal(("DE", "42", 0xBEEFu), (icc.EmbedderIcAssemblerId.CountryCode, icc.EmbedderIcAssemblerId.ModuleEmbedder, icc.IcIdentifier));
        // Chip identification is shown as hex with a 0x prefix: four bytes of serial, then four of
        // manufacturing references.
        Assert.Equal(("0xDEADBEEF", "0x01020304"), (card.CardChipIdentificationRegion.SerialNumber, card.CardChipIdentificationRegion.ManufacturingReferences));
        Assert.Equal(("FF544143484F", "TACHO"), (card.DirRegion.Dir.Applications[0].AidHex, card.DirRegion.Dir.Applications[0].Label));
        // The historical bytes are the last two bytes of the 0x2F01 block.
        Assert.Equal((2, "Gen2v2", "ABCD"), (card.AtrInfoRegion.Info!.CardType, card.AtrInfoRegion.Info.CardGenerationName, card.AtrInfoRegion.AtrHistoricalHex));
        Assert.Equal([2, 1, 0], card.ExtendedLengthRegion.RawData);
        // A three-byte nation field; D comes back without its padding.
        Assert.Equal("D", card.GetRegion<Card_Certificate>().CertificationAuthorityReference.NationCode);

        Assert.Equal("0xAABB", card.Descriptors.Single(d => d.ParsedRegion is ApplicationIdentification && d.Version == RegionVersion.Gen1).CertificateHex);
        // The type 3 signature comes after the last 0x0505 block yet lands on the 0x0524
        // descriptor, whose FID it carries.
        Assert.Equal("0xCC", card.Descriptors.Single(d => d.Fid == "0x0524").CertificateHex);
        // No signature block follows the Gen2 0x0501, so its CertificateHex stays null.
        Assert.Null(card.Descriptors.Single(d => d.ParsedRegion is ApplicationIdentification && d.Version == RegionVersion.Gen2).CertificateHex);
    }
}
