using System;
using System.Collections.Generic;
using System.Linq;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Contracts;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions;

namespace ZalroTo.CardReader.Core.Documents;

/// <summary>
/// Uniform representation of first- and second-generation tachograph driver cards.
/// Holds the card and holder identity, the driving licence, activities, events and vehicles used.
///
/// <see cref="Gen2"/> is <c>null</c> for cards without a second-generation application identification.
/// </summary>
public record DriverCardDocument(
    string DriverCardId,
    string DriverId,
    CardIdentity Card,
    CardHolderIdentity Holder,
    DriverLicense License,
    DateTime LastDownloadUtc,
    IReadOnlyList<ActivityInterval> Activities,
    IReadOnlyList<CardEventRecord> Events,
    IReadOnlyList<VehicleUseRecord> Vehicles,
    Gen2Section? Gen2,
    IReadOnlyList<RegionModel.RegionDescriptor>? RawDescriptors = null)
{
    /// <summary>
    /// Convenience compatibility constructor for tests or partial documents lacking optional sections/descriptors.
    /// </summary>
    public DriverCardDocument(
        string driverCardId,
        string driverId,
        CardIdentity card,
        CardHolderIdentity holder,
        DriverLicense license,
        DateTime lastDownloadUtc)
        : this(driverCardId, driverId, card, holder, license, lastDownloadUtc, Array.Empty<ActivityInterval>(), Array.Empty<CardEventRecord>(), Array.Empty<VehicleUseRecord>(), null, null)
    {
    }
}

/// <summary>
/// Extension method that maps <see cref="IDriverCard"/> to <see cref="DriverCardDocument"/>.
/// All nullable paths are guarded; missing regions produce empty collections.
/// </summary>
public static class DriverCardDocumentMapper
{
    /// <summary>
    /// Returns null only for a null card; otherwise always returns a document, even if every region
    /// is absent.
    /// </summary>
    public static DriverCardDocument? ToDocument(
        this IDriverCard card,
        DriverCardDocumentOptions? options = null)
    {
        if (card is null)
            return null;

        // A missing options object behaves like the defaults, so raw descriptors are left out.
        options ??= new DriverCardDocumentOptions();

        // Card, Holder and License can each be null in the resulting document even though the
        // record declares them non-nullable.
        var cardIdentity = MapCardIdentity(card);
        var holderIdentity = MapCardHolderIdentity(card);
        var license = MapDriverLicense(card);
        // AsReadOnly wraps each list, so callers holding the document's IReadOnlyList cannot cast
        // it back to List and mutate it.
        var activities = MapActivities(card).AsReadOnly();
        var events = MapEvents(card).AsReadOnly();
        var vehicles = MapVehicles(card).AsReadOnly();
        // Unlike the top-level lists, the four Gen2 lists are passed to Gen2Section without a
        // read-only wrapper.
        var gen2 = MapGen2Section(card);
        // The card's descriptor list is forwarded as the same reference when enabled; when
        // disabled the property stays null rather than empty.
        var rawDescriptors = options.IncludeRawDescriptors ? card.Descriptors : null;
        
        return new DriverCardDocument(
            DriverCardId: card.DriverCardId,
            DriverId: card.DriverId,
            Card: cardIdentity,
            Holder: holderIdentity,
            License: license,
            LastDownloadUtc: card.LastCardDownload,
            Activities: activities,
            Events: events,
            Vehicles: vehicles,
            Gen2: gen2,
            RawDescriptors: rawDescriptors);
    }

    // ── Mapping helpers ───────────────────────────────────────────────────────

    private static CardIdentity? MapCardIdentity(IDriverCard card)
    {
        // Both the identity block and its card identification must exist; either one missing makes
        // the whole Card section null.
        var ident = card.Identity?.CardIdentification;
        if (ident is null) return null;

        // A missing card number becomes the text "UNKNOWN" and a missing authority name becomes an
        // empty string; the numeric member state is cast to NationNumeric before conversion to
        // ISO.
        return new CardIdentity(
            ((NationNumeric)ident.CardIssuingMemberState).ToIso(),
            ident.CardNumber?.ToString() ?? "UNKNOWN",
            ident.CardIssuingAuthorityName ?? string.Empty,
            ident.CardIssueDate,
            ident.CardValidityBegin,
            ident.CardExpiryDate);
    }

    private static CardHolderIdentity? MapCardHolderIdentity(IDriverCard card)
    {
        // Surname and first names are kept separately and also combined into a display name.
        var holder = card.Identity?.DriverCardHolderIdentification;
        if (holder is null) return null;

        var surname    = holder.CardHolderSurname    ?? string.Empty;
        var firstNames = holder.CardHolderFirstNames ?? string.Empty;
        // Example: surname "Smith", first names "Anna" gives "Smith Anna"; surname empty and first
        // names "Anna" gives " Anna", trimmed to "Anna"; blank first names give just "Smith",
        // untrimmed.
        var fullName   = string.IsNullOrWhiteSpace(firstNames)
            ? surname
            : $"{surname} {firstNames}".Trim();

        return new CardHolderIdentity(
            surname,
            firstNames,
            fullName,
            holder.CardHolderBirthDate,
            holder.CardHolderPreferredLanguage);
    }

    private static DriverLicense? MapDriverLicense(IDriverCard card)
    {
        // Unlike the identity blocks, the licence block is read directly from the card.
        var lic = card.LicenseInfo;
        if (lic is null) return null;

        // A null ISO code is replaced by an empty string, while a missing authority or number
        // becomes "UNKNOWN".
        var nationIso = ((NationNumeric)lic.DrivingLicenseIssuingNation).ToIso();

        return new DriverLicense(
            IssuingNation   : nationIso ?? string.Empty,
            IssuingAuthority: lic.DrivingLicenseIssuingAuthority ?? "UNKNOWN",
            LicenseNumber   : lic.DrivingLicenseNumber           ?? "UNKNOWN");
    }

    /// <summary>
    /// Flattens every activity change of every daily record into one list of time intervals.
    /// </summary>
    private static List<ActivityInterval> MapActivities(IDriverCard card)
    {
        var result = new List<ActivityInterval>();
        var region = card.DriverActivityRegion;

        // Return missing or empty region as empty collection.
        if (region?.CardActivityDailyRecords is null || region.CardActivityDailyRecords.Count == 0)
            return result;

        foreach (var record in region.CardActivityDailyRecords)
        {
            // Daily records without change entries are skipped rather than ending the whole
            // mapping.
            if (record?.ActivityChangeInfoRegions is null) continue;

            foreach (var aci in record.ActivityChangeInfoRegions)
            {
                if (aci is null) continue;

                // Zero-length intervals are dropped together with inverted ones by the check
                // below, so a change whose end equals its start never appears.
                var start = aci.Start;
                var end   = aci.End;

                // Skip empty or inverted intervals.
                if (end <= start) continue;

                result.Add(new ActivityInterval(
                    StartUtc : start,
                    EndUtc   : end,
                    ActivityType: aci.Activity,
                    Slot     : aci.Slot,
                    Status   : aci.Status,
                    Inserted : aci.Inserted));
            }
        }

        // OrderBy is a stable sort, so intervals with the same start keep their card order: daily
        // record first, then change position.
        return result.OrderBy(a => a.StartUtc).ToList();
    }

    /// <summary>
    /// Events keep the order in which the card region lists them; they are not sorted.
    /// </summary>
    private static List<CardEventRecord> MapEvents(IDriverCard card)
    {
        var result = new List<CardEventRecord>();
        var region = card.EventsDataRegion;
        if (region?.EventRecords is null || region.EventRecords.Count == 0)
            return result;

        foreach (var ev in region.EventRecords)
        {
            if (ev is null) continue;

            var vehicleReg = ev.EventVehicleRegistration;
            var nationNum  = vehicleReg?.VehicleRegistrationNation;
            // The nation is converted only when both a registration and its nation value exist;
            // otherwise VehicleNation stays null, unlike vehicle records, which use an empty
            // string.
            var nationIso  = nationNum.HasValue
                ? ((NationNumeric)nationNum.Value).ToIso()
                : null;

            // The event type is stored as its raw integer value instead of the enum.
            result.Add(new CardEventRecord(
                TypeRaw             : (int)ev.EventType,
                BeginUtc            : ev.EventBeginTime,
                EndUtc              : ev.EventEndTime,
                VehicleNation       : nationIso,
                VehicleNumber       : vehicleReg?.VehicleRegistrationNumber));
        }

        return result;
    }

    /// <summary>
    /// Vehicle records keep card order; each non-null entry produces exactly one result, even when
    /// its registration is missing.
    /// </summary>
    private static List<VehicleUseRecord> MapVehicles(IDriverCard card)
    {
        var result = new List<VehicleUseRecord>();
        var region = card.CardVehiclesUsedRegion;
        if (region?.CardVehicleRecords is null || region.CardVehicleRecords.Count == 0)
            return result;

        foreach (var veh in region.CardVehicleRecords)
        {
            if (veh is null) continue;

            var reg      = veh.VehicleRegistration;
            var vin      = veh.VehicleIdentificationNumber;
            var nationNum = reg?.VehicleRegistrationNation;
            var nationIso = nationNum.HasValue
                ? ((NationNumeric)nationNum.Value).ToIso()
                : null;

            // Missing registration data falls back to an empty nation and "UNKNOWN" number, and an
            // empty or null VIN is normalised to null.
            result.Add(new VehicleUseRecord(
                RegistrationNation: nationIso ?? string.Empty,
                RegistrationNumber: reg?.VehicleRegistrationNumber ?? "UNKNOWN",
                FirstUseUtc : veh.VehicleFirstUse,
                LastUseUtc  : veh.VehicleLastUse,
                OdometerBegin: veh.VehicleOdometerBegin,
                OdometerEnd : veh.VehicleOdometerEnd,
                DistanceKm  : veh.Distance,
                Vin         : string.IsNullOrEmpty(vin) ? null : vin));
        }

        return result;
    }

    private static Gen2Section? MapGen2Section(IDriverCard card)
    {
        // Gen2Section is only populated when the card has a Gen2 application identification.
        if (card.ApplicationIdentificationG2 is null)
            return null;

        // Each Gen2 list is mapped independently and may be empty while the section itself is
        // non-null.
        var borderCrossings = MapBorderCrossings(card);
        var loadUnload      = MapLoadUnloadOps(card);
        var loadType        = MapLoadTypeEntries(card);
        var gnss            = MapGnssPlaces(card);

        return new Gen2Section(borderCrossings, loadUnload, loadType, gnss);
    }

    private static List<BorderCrossingItem> MapBorderCrossings(IDriverCard card)
    {
        var result = new List<BorderCrossingItem>();
        var region = card.BorderCrossingRegion;
        if (region?.Records is null || region.Records.Count == 0)
            return result;

        foreach (var rec in region.Records)
        {
            if (rec is null) continue;
            // A record without GNSS data is still kept, with an empty byte array instead of
            // coordinates.
            var geo = rec.Gnss?.GeoCoordinates ?? Array.Empty<byte>();
            result.Add(new BorderCrossingItem(
                Date         : rec.TimeStampUtc,
                GeoRawBytes  : geo));
        }

        return result;
    }

    private static List<LoadUnloadItem> MapLoadUnloadOps(IDriverCard card)
    {
        var result = new List<LoadUnloadItem>();
        var region = card.LoadUnloadEntriesRegion;
        if (region?.Records is null || region.Records.Count == 0)
            return result;

        foreach (var rec in region.Records)
        {
            // Load and unload records lacking GPS coordinates are dropped entirely, unlike border
            // crossings.
            if (rec is null || rec.Gnss?.GPSCoordinates is null) continue;

            var gps = rec.Gnss.GPSCoordinates;
            result.Add(new LoadUnloadItem(
                Date             : rec.TimeStampUtc,
                Latitude         : gps.Latitude,
                Longitude        : gps.Longitude,
                Accuracy         : gps.Accuracy));
        }

        return result;
    }

    private static List<LoadTypeItem> MapLoadTypeEntries(IDriverCard card)
    {
        var result = new List<LoadTypeItem>();
        var region = card.LoadTypeEntriesRegion;
        if (region?.Records is null || region.Records.Count == 0)
            return result;

        foreach (var rec in region.Records)
        {
            // Load type entries need no nested data, so only null records are skipped.
            if (rec is null) continue;
            result.Add(new LoadTypeItem(
                Date             : rec.TimeStampUtc,
                LoadType         : rec.LoadType));
        }

        return result;
    }

    private static List<GnssPlaceItem> MapGnssPlaces(IDriverCard card)
    {
        var result = new List<GnssPlaceItem>();
        var region = card.GnssPlacesRegion;
        if (region?.Records is null || region.Records.Count == 0)
            return result;

        foreach (var rec in region.Records)
        {
            // As with load and unload operations, places without GPS coordinates are omitted, so
            // this list can be shorter than the region.
            if (rec is null || rec.GPSCoordinates is null) continue;

            var gps = rec.GPSCoordinates;
            result.Add(new GnssPlaceItem(
                Date        : rec.TimeStampUtc,
                Latitude    : gps.Latitude,
                Longitude   : gps.Longitude,
                Accuracy    : gps.Accuracy,
                Odometer    : rec.Odometer,
                EngineRunningTime: TimeSpan.Zero));
        }

        return result;
    }
}
