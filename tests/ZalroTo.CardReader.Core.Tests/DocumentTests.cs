using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Contracts;
using ZalroTo.CardReader.Core.Documents;
using static ZalroTo.CardReader.Core.Tests.CardBytes;

namespace ZalroTo.CardReader.Core.Tests;

public class DocumentTests
{
    [Fact]
    public void MapsTheCardToADocument()
    {
        var doc = Sample().Read().ToDocument()!;

        // DriverCardId drops the identification padding, CardNumberText keeps it, and nation byte
        // 10 maps to DE.
        Assert.Equal(("DF000012345601", "DE", "DF0000123456  01"), (doc.DriverCardId, doc.Card.IssuingMemberState, doc.Card.CardNumberText));
        Assert.Equal(("MUSTERMANN ŁUCJA", new DateTime(1980, 5, 15)), (doc.Holder.FullName, doc.Holder.BirthDate));
        Assert.Equal(("DE", "Stadt Koeln"), (doc.License.IssuingNation, doc.License.IssuingAuthority));
        // Activities come oldest first although Sample stores the Day2 record ahead of the Day1
        // record.
        Assert.Equal(
            [(ActivityType.Driving, Day1.AddHours(8)), (ActivityType.Break, Day1.AddHours(10)), (ActivityType.Work, Day2.AddHours(7))],
            doc.Activities.Select(a => (a.ActivityType, a.StartUtc)));
        // Nation bytes 10 and 9 map to DE and FR.
        Assert.Equal([("DE", "K-AB 123"), ("FR", "AB-123-CD")], doc.Events.Select(e => (e.VehicleNation!, e.VehicleNumber!)));
        var vehicle = Assert.Single(doc.Vehicles);
        // One vehicle, whose distance is 1250 − 1000 = 250 km.
        Assert.Equal(("DE", 250L), (vehicle.RegistrationNation, vehicle.DistanceKm));
        Assert.Equal((1, 1, 1, 2), (doc.Gen2!.BorderCrossings.Count, doc.Gen2.LoadUnloadOps.Count, doc.Gen2.LoadTypeEntries.Count, doc.Gen2.GnssPlaces.Count));
        // Raw descriptors are left out unless the options ask for them.
        Assert.Null(doc.RawDescriptors);
    }

    [Fact]
    public void HasNoGen2SectionWithoutAGen2ApplicationIdentificationAndRawDescriptorsOnlyWhenAsked()
    {
        var card = Identity().Read();

        var doc = card.ToDocument(new DriverCardDocumentOptions { IncludeRawDescriptors = true })!;

        Assert.Null(doc.Gen2);
        Assert.Empty(doc.Activities);
        Assert.Same(card.Descriptors, doc.RawDescriptors);
        // The extension returns null for a null card instead of throwing.
        Assert.Null(((IDriverCard)null!).ToDocument());
    }
}
