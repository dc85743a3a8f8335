/*
 * Declares the read-only view of one parsed driver card download. Summary values such as card
 * number, holder identity, licence, last download time and the lists of activities, events and
 * vehicles sit beside one typed property per card region, covering Gen1, Gen2 and card-level
 * files. The same regions are also reachable as a collection of base regions, as a list of
 * descriptors and through a generic lookup by type. Callers can therefore use a fixed property or
 * a type-driven query.
 */
using ZalroTo.CardReader.Core.Regions;
using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.RegionModel;
using System.Collections.Generic;
using System;
using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Contracts;

    /// <summary>
    /// Returned by IDriverCardReaderManager.GetDriverCard.
    /// </summary>
    public interface IDriverCard
    {
        /// <summary>
        /// Card number containing / Personal identification number 
        /// Driver Card File
        /// </summary>
        public string DriverCardId { get; }

        /// <summary>
        /// Holder identification
        /// Driver Card File
        /// </summary>
        public string DriverId { get; }

        
        /// <summary>
        /// Holder identification
        /// Driver Card File
        /// </summary>
        public Identification? Identity { get; }

        /// <summary>
        /// Holder's driving licence information
        /// Driver Card File
        /// </summary>
        public DrivingLicenseInfo? LicenseInfo { get; }

        /// <summary>
        /// Last card download
        /// Driver Card File
        /// </summary>
        public DateTime LastCardDownload { get; }

        /// <summary>
        ///  Driver card holder's activities
        ///  Driver Card File
        /// </summary>
        public IReadOnlyCollection<CardDriverActivity> DriverActivities { get; }

        /// <summary>
        /// Records of events
        /// Driver Card File
        /// </summary>
        public IReadOnlyCollection<EventRecord> Events { get; }

        /// <summary>
        /// Driver Card File
        /// </summary>
        public IReadOnlyCollection<VehicleRegistration> Vehicles { get; }

        /// <summary>
        /// Every region held as its base type, for code that walks regions without knowing their
        /// concrete types.
        /// </summary>
        public IReadOnlyCollection<BaseRegion> Regions { get; }

        /// <summary>
        /// Read-only list, so descriptors can be reached by index, unlike the collections above.
        /// </summary>
        IReadOnlyList<RegionDescriptor> Descriptors { get; }
        /// <summary>
        /// Gen1 and Gen2 application identification come through separate properties with different
        /// types.
        /// </summary>
        ApplicationIdentification ApplicationIdentification { get; }

        DriverCardApplicationIdentificationG2 ApplicationIdentificationG2 { get; }

        CardDownloads CardDownloadsRegion { get; }
        EventsData EventsDataRegion { get; }
        FaultsData FaultsDataRegion { get; }
        CardDriverActivity DriverActivityRegion { get; }
        CardVehiclesUsed CardVehiclesUsedRegion { get; }
        CurrentUse CurrentUseRegion { get; }
        ControlActivityDataRecord ControlActivityDataRecordRegion { get; }

        SpecificConditions SpecificConditionsRegion { get; }
        VehiclesUnitsUsed VehiclesUnitsUsedRegion { get; }

        GNSSPlaces GnssPlacesRegion { get; }
        /// <summary>
        /// Typed only as BaseRegion, so callers need a cast or GetRegion to reach specific members.
        /// </summary>
        BaseRegion PlacesAuthenticationRegion { get; }
        GNSSPlacesAuthentication GnssPlacesAuthenticationRegion { get; }
        BorderCrossing BorderCrossingRegion { get; }
        LoadUnloadEntries LoadUnloadEntriesRegion { get; }
        LoadTypeEntries LoadTypeEntriesRegion { get; }

        VuConfiguration VuConfigurationRegion { get; }
        CardIccIdentification CardIccIdentificationRegion { get; }
        CardChipIdentification CardChipIdentificationRegion { get; }
        DIR DirRegion { get; }
        AtrInfo AtrInfoRegion { get; }
        ExtendedLength ExtendedLengthRegion { get; }

        /// <summary>
        /// Type-driven alternative to the fixed region properties; the constraint limits T to
        /// reference types.
        /// </summary>
        T GetRegion<T>()
        where T : class;
    }
