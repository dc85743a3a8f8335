/*
 * Holds a parsed driver card as read-only views over one list of decoded regions. Create is the
 * checked entry point: it requires Identification and DrivingLicenseInfo regions, derives the card
 * ID and driver ID from them, and takes the download date from a CardDownloads region when one
 * exists. It then calls the constructor, which copies the regions once and fills each typed
 * property with the first region of that type. Later duplicates of a type are reachable only
 * through Regions.
 */
using System.Linq;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Regions;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core;

public sealed class DriverCard : Contracts.IDriverCard
{
    public string DriverCardId { get; }
    public string DriverId { get; }
    public Identification Identity { get; }
    public DrivingLicenseInfo LicenseInfo { get; }
    public DateTime LastCardDownload { get; }
    public IReadOnlyCollection<CardDriverActivity> DriverActivities { get; }
    public IReadOnlyCollection<EventRecord> Events { get; }

    // Logical views (non-FID): normalized vehicle list from VEHICLES_USED
    public IReadOnlyCollection<VehicleRegistration> Vehicles { get; }

    // Per-FID region instances (read-only). These are populated from Regions.
    public ApplicationIdentification? ApplicationIdentification { get; }
    public DriverCardApplicationIdentificationG2? ApplicationIdentificationG2 { get; }
    public CardDownloads? CardDownloadsRegion { get; }
    public EventsData? EventsDataRegion { get; }
    public FaultsData? FaultsDataRegion { get; }
    public CardDriverActivity? DriverActivityRegion { get; }
    public CardVehiclesUsed? CardVehiclesUsedRegion { get; }
    public CurrentUse? CurrentUseRegion { get; }
    public ControlActivityDataRecord? ControlActivityDataRecordRegion { get; }
    public SpecificConditions? SpecificConditionsRegion { get; }
    public VehiclesUnitsUsed? VehiclesUnitsUsedRegion { get; }
    public GNSSPlaces? GnssPlacesRegion { get; }
    public BaseRegion? PlacesAuthenticationRegion { get; }
    public GNSSPlacesAuthentication? GnssPlacesAuthenticationRegion { get; }
    public BorderCrossing? BorderCrossingRegion { get; }
    public LoadUnloadEntries? LoadUnloadEntriesRegion { get; }
    public LoadTypeEntries? LoadTypeEntriesRegion { get; }
    public VuConfiguration? VuConfigurationRegion { get; }
    public CardIccIdentification? CardIccIdentificationRegion { get; }
    public CardChipIdentification? CardChipIdentificationRegion { get; }
    public DIR? DirRegion { get; }
    public AtrInfo? AtrInfoRegion { get; }
    public ExtendedLength? ExtendedLengthRegion { get; }

    public IReadOnlyCollection<BaseRegion> Regions { get; }
    public IReadOnlyList<RegionModel.RegionDescriptor> Descriptors { get; }

    public DriverCard(string driverCardId, string driverId,
                      Identification identity, DrivingLicenseInfo licenseInfo,
                      DateTime lastCardDownload,
                      IEnumerable<BaseRegion> regions,
                      IEnumerable<RegionModel.RegionDescriptor> descriptors)
    {
        // Null IDs become empty strings here; only Create rejects blank IDs, so a directly
        // constructed card can carry empty identifiers.
        DriverCardId = driverCardId ?? string.Empty;
        DriverId     = driverId ?? string.Empty;
        Identity     = identity ?? throw new ArgumentNullException(nameof(identity));
        LicenseInfo  = licenseInfo ?? throw new ArgumentNullException(nameof(licenseInfo));
        LastCardDownload = lastCardDownload;
        // Copying to an array freezes the set, so later changes to the caller's sequence don't
        // alter Regions or the views below. A null sequence gives a card whose typed regions are
        // all null.
        Regions = regions?.ToArray() ?? Array.Empty<BaseRegion>();
        // A null argument still yields an empty read-only list, never null.
        var descList = descriptors != null ? descriptors.ToList() : null;
        Descriptors = descList?.AsReadOnly() ?? new List<RegionModel.RegionDescriptor>().AsReadOnly();
        // Activities keep every CardDriverActivity region, while DriverActivityRegion below keeps
        // only the first.
        DriverActivities = Regions.OfType<CardDriverActivity>().ToArray();
        EventsDataRegion = Regions.OfType<EventsData>().FirstOrDefault();
        // Events come only from the first EventsData region, so records in any later EventsData
        // region are not listed here.
        Events = EventsDataRegion?.EventRecords?.ToArray() ?? Array.Empty<EventRecord>();
        CardVehiclesUsedRegion = Regions.OfType<CardVehiclesUsed>().FirstOrDefault();
        // Records with a null registration are dropped, so three records with one missing
        // registration give two vehicles.
        Vehicles = CardVehiclesUsedRegion?.CardVehicleRecords?.Select(r => r.VehicleRegistration).Where(v => v != null).ToArray()
                    ?? Array.Empty<VehicleRegistration>();
        // Each remaining property takes the first region of that type or a subtype, in Regions
        // order, or null when none exists.
        ApplicationIdentification = Regions.OfType<ApplicationIdentification>().FirstOrDefault();
        ApplicationIdentificationG2 = Regions.OfType<DriverCardApplicationIdentificationG2>().FirstOrDefault();
        CardDownloadsRegion = Regions.OfType<CardDownloads>().FirstOrDefault();
        FaultsDataRegion = Regions.OfType<FaultsData>().FirstOrDefault();
        DriverActivityRegion = Regions.OfType<CardDriverActivity>().FirstOrDefault();
        CurrentUseRegion = Regions.OfType<CurrentUse>().FirstOrDefault();
        ControlActivityDataRecordRegion = Regions.OfType<ControlActivityDataRecord>().FirstOrDefault();
        SpecificConditionsRegion = Regions.OfType<Regions.SpecificConditions>().FirstOrDefault();
        VehiclesUnitsUsedRegion = Regions.OfType<Regions.VehiclesUnitsUsed>().FirstOrDefault();
        GnssPlacesRegion = Regions.OfType<GNSSPlaces>().FirstOrDefault();
        PlacesAuthenticationRegion = Regions.OfType<PlacesAuthentication>().FirstOrDefault();
        GnssPlacesAuthenticationRegion = Regions.OfType<GNSSPlacesAuthentication>().FirstOrDefault();
        BorderCrossingRegion = Regions.OfType<BorderCrossing>().FirstOrDefault();
        LoadUnloadEntriesRegion = Regions.OfType<LoadUnloadEntries>().FirstOrDefault();
        LoadTypeEntriesRegion = Regions.OfType<LoadTypeEntries>().FirstOrDefault();
        VuConfigurationRegion = Regions.OfType<VuConfiguration>().FirstOrDefault();
        CardIccIdentificationRegion = Regions.OfType<CardIccIdentification>().FirstOrDefault();
        CardChipIdentificationRegion = Regions.OfType<CardChipIdentification>().FirstOrDefault();
        DirRegion = Regions.OfType<DIR>().FirstOrDefault();
        AtrInfoRegion = Regions.OfType<AtrInfo>().FirstOrDefault();
        ExtendedLengthRegion = Regions.OfType<ExtendedLength>().FirstOrDefault();
    }

    // Central factory: build DriverCard from already normalized elementary regions.
    internal static DriverCard Create(
        IEnumerable<ElementaryRegion> elementaryRegions,
        IEnumerable<RegionModel.RegionDescriptor> descriptors)
    {
        if (elementaryRegions == null) throw new ArgumentNullException(nameof(elementaryRegions));
        if (descriptors == null) throw new ArgumentNullException(nameof(descriptors));

        // Cast fails here for any element that is not a BaseRegion; the array is reused for every
        // lookup below.
        var baseRegions = elementaryRegions.Cast<BaseRegion>().ToArray();

        // Strict: Identification (FID 0x0520) is mandatory for DriverCard.
        // Extraction MUST NOT continue with empty cardNumber when identity region is missing.
        var identity = baseRegions.OfType<Identification>().FirstOrDefault()
                      ?? throw new InvalidOperationException(
                          "Mandatory region Identification (FID 0x0520) missing. Card dump incomplete or corrupted.");

        // Strict: DrivingLicenseInfo (FID 0x0521) is mandatory as well.
        var drivingLicenseInfo = baseRegions.OfType<DrivingLicenseInfo>().FirstOrDefault()
                                ?? throw new InvalidOperationException(
                                    "Mandatory region DrivingLicenseInfo (FID 0x0521) missing. Card dump incomplete or corrupted.");

        // Strict normalization of cardNumber: remove whitespace + commas.
        var driverCardIdRaw = identity.CardIdentification?.CardNumber?.ToString() ?? string.Empty;
        // Example: a card number rendering as "AB 12,34" becomes "AB1234".
        var driverCardId = new string(driverCardIdRaw
            .Where(c => !char.IsWhiteSpace(c) && c != ',')
            .ToArray());

        // Checking after stripping catches numbers made only of spaces and commas.
        if (string.IsNullOrWhiteSpace(driverCardId))
        {
            throw new InvalidOperationException(
                "CardIdentification.CardNumber missing in Identification (FID 0x0520). Cannot derive DriverCardId.");
        }

        if (string.IsNullOrWhiteSpace(drivingLicenseInfo.DrivingLicenseNumber))
        {
            throw new InvalidOperationException(
                "DrivingLicenseNumber missing or empty in DrivingLicenseInfo (FID 0x0521). Cannot derive DriverId.");
        }

        // The licence number is used as is, without the stripping applied to the card number, so
        // any surrounding spaces stay in DriverId.
        var driverId = drivingLicenseInfo.DrivingLicenseNumber;

        // Ignore the local clock: if the download date is unknown, we keep the epoch value.
        var lastCardDownload = baseRegions.OfType<CardDownloads>().FirstOrDefault()?.LastCardDownload
                               ?? DateTime.UnixEpoch;

        // Identification and DrivingLicenseInfo also go into Regions with everything else, so
        // GetRegion can find them.
        return new DriverCard(driverCardId, driverId, identity, drivingLicenseInfo, lastCardDownload, baseRegions, descriptors);
    }

    /// <summary>
    /// Searches Regions on every call and returns the first match of T or a subtype, or null. It
    /// also reaches region types that have no dedicated property.
    /// </summary>
    public T? GetRegion<T>() where T : class => Regions.OfType<T>().FirstOrDefault();
}
