using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Regions;
using static ZalroTo.CardReader.Core.Tests.CardBytes;

namespace ZalroTo.CardReader.Core.Tests;

public class RegionTests
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ReadsDailyActivityOldestFirstWithChainedChanges(bool wrapped)
    {
        var oldest = DailyRecord(Day1, 1, (3, 480), (0, 600));
        var newest = DailyRecord(Day2, 2, (2, 420));
        byte[] data = wrapped
            ? [.. U16(newest.Length), .. U16(0), .. newest, .. oldest]
            : [.. U16(0), .. U16(oldest.Length), .. oldest, .. newest];

        var region = Identity().Block(0x0504, 0, data).Read().DriverActivityRegion;

        var records = region.CardActivityDailyRecords.ToList();
        Assert.Equal([Day1, Day2], records.Select(r => r.RecordDate));
        var changes = records[0].ActivityChangeInfoRegions;
        Assert.Equal(ActivityType.Driving, changes[0].Activity);
        Assert.Equal(Day1.AddHours(8), changes[0].Start);
        Assert.Equal(changes[1].Start, changes[0].End);
        Assert.Equal(Day2, changes[1].End);
    }

    [Fact]
    public void ReadsAsManyEventsAndFaultsAsDeclared()
    {
        var card = Sample().Read();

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

        var place = Assert.Single(card.GetRegion<CardPlaceDailyWorkPeriod>().PlaceRecords);
        Assert.Equal(Day1.AddHours(8), place.EntryTime);
        Assert.Equal("ES", place.DailyWorkPeriodCountryIso);
        Assert.Equal("Madrid", place.DailyWorkPeriodRegionName);
        Assert.Equal(1000u, place.VehicleOdometer);
        Assert.Equal(Day2.AddHours(7), card.CurrentUseRegion.SessionOpenTime);
        Assert.Equal("K-AB 123     ", card.CurrentUseRegion.VehicleRegistrationNumber);
        var control = card.ControlActivityDataRecordRegion;
        Assert.Equal(Day2.AddHours(12), control.ControlTime);
        Assert.Equal("DC00001234567800", control.ControlCardNumber);
        Assert.Equal("K-AB 123", control.ControlVehicleRegistration.VehicleRegistrationNumber);
        Assert.Equal(Day2, control.ControlDownloadPeriodEnd);
        var condition = Assert.Single(card.SpecificConditionsRegion.Records);
        Assert.Equal(new SpecificConditionRecord(Day2.AddHours(6), SpecificConditionType.FerryTrain), condition);
    }

    [Fact]
    public void ReadsGen2LocationDataAndSumsItIntoGen2Extras()
    {
        var card = Sample().Read();

        var gnss = card.GnssPlacesRegion;
        Assert.Equal([1100u, 1000u], gnss.EnumerateNewestFirst().Select(r => r.Odometer));
        Assert.Equal([1000u, 1100u], gnss.EnumerateOldestFirst().Select(r => r.Odometer));
        Assert.Equal(51.0, gnss.EnumerateNewestFirst().First().LatitudeDeg);
        Assert.Equal(AuthStatus.Authenticated, ((PlacesAuthentication)card.PlacesAuthenticationRegion).Records[0].AuthenticationStatus);
        Assert.Equal(
            [AuthStatus.Authenticated, AuthStatus.NotAuthenticated],
            card.GnssPlacesAuthenticationRegion.EnumerateNewestFirst().Select(r => r.AuthenticationStatus));
        var crossing = Assert.Single(card.BorderCrossingRegion.Records);
        Assert.Equal((10, 9, 1200u), (crossing.CountryLeft, crossing.CountryEntered, crossing.VehicleOdometerKm));
        var load = Assert.Single(card.LoadUnloadEntriesRegion.Records);
        Assert.Equal((OperationType.Unload, 1150u, 50.0), (load.OperationType, load.VehicleOdometerKm, load.Gnss.GPSCoordinates!.Latitude));
        Assert.Equal(LoadType.Goods, Assert.Single(card.LoadTypeEntriesRegion.EnumerateOldestFirst()).LoadType);
        Assert.Equal([7, 8, 9], card.VuConfigurationRegion.Payload);

        var extras = card.Descriptors.Single(d => d.ParsedRegion is DriverCardApplicationIdentificationG2).Gen2!;
        Assert.Equal((1, 1, 1, 3), (extras.NoOfBorderCrossingRecords, extras.NoOfLoadUnloadRecords, extras.NoOfLoadTypeEntryRecords, extras.VuConfigurationLength));
        Assert.Equal((1, 1, 1, 2, 2), (extras.BorderCrossingsCount, extras.LoadUnloadCount, extras.LoadTypeEntriesCount, extras.GnssPlacesCount, extras.GnssPlacesAuthCount));
        Assert.True(extras.ContainsAuthenticationRecords);
        Assert.Equal([7, 8, 9], extras.VuConfigurationBlob);
    }

    [Fact]
    public void ReadsCardLevelFilesAndAttachesSignaturesToTheRegionTheyFollow()
    {
        var card = Sample().Read();

        var icc = card.CardIccIdentificationRegion;
        Assert.Equal((0x01020304u, (byte)12, (byte)23), (icc.ExtendedSerialNumber.SerialNumber, icc.ExtendedSerialNumber.Month, icc.ExtendedSerialNumber.Year));
        Assert.Equal("e1-0042 ", icc.ApprovalNumber.SerialNumber);
        Assert.Equal(("DE", "42", 0xBEEFu), (icc.EmbedderIcAssemblerId.CountryCode, icc.EmbedderIcAssemblerId.ModuleEmbedder, icc.IcIdentifier));
        Assert.Equal(("0xDEADBEEF", "0x01020304"), (card.CardChipIdentificationRegion.SerialNumber, card.CardChipIdentificationRegion.ManufacturingReferences));
        Assert.Equal(("FF544143484F", "TACHO"), (card.DirRegion.Dir.Applications[0].AidHex, card.DirRegion.Dir.Applications[0].Label));
        Assert.Equal((2, "Gen2v2", "ABCD"), (card.AtrInfoRegion.Info!.CardType, card.AtrInfoRegion.Info.CardGenerationName, card.AtrInfoRegion.AtrHistoricalHex));
        Assert.Equal([2, 1, 0], card.ExtendedLengthRegion.RawData);
        Assert.Equal("D", card.GetRegion<Card_Certificate>().CertificationAuthorityReference.NationCode);

        Assert.Equal("0xAABB", card.Descriptors.Single(d => d.ParsedRegion is ApplicationIdentification && d.Version == RegionVersion.Gen1).CertificateHex);
        Assert.Equal("0xCC", card.Descriptors.Single(d => d.Fid == "0x0524").CertificateHex);
        Assert.Null(card.Descriptors.Single(d => d.ParsedRegion is ApplicationIdentification && d.Version == RegionVersion.Gen2).CertificateHex);
    }
}
