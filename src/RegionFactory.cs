/*
 * Maps a file identifier string to the region class that parses it, and builds that region from
 * the shared reader. Callers pass the identifier, a reader positioned at the region's data and a
 * parse context. Create looks the identifier up in a static table and runs the matching
 * constructor, passing the context only to region types that take it. Identifiers not in the table
 * raise a warning and return an InvalidRegion instead of throwing.
 */
using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions;

namespace ZalroTo.CardReader.Core;

public static class RegionFactory
{
    /// <summary>
    /// Keys are matched as exact strings by the default comparer, so "0x050E" finds CardDownloads
    /// but "0x050e" or "050E" falls through to InvalidRegion. The initializer adds entries one at a
    /// time, so a repeated key would throw when the class is first used.
    /// </summary>
    private static readonly Dictionary<string, Func<CustomBinaryReader, ParseContext, ElementaryRegion>> Registry = new()
    {
    { "0x0501", (reader, _) => new ApplicationIdentification(reader) },
    { "0xC100", (reader, _) => new Card_Certificate(reader) },
    { "0xC101", (reader, _) => new CardSignCertificate(reader) },
    { "0xC108", (reader, _) => new CA_Certificate(reader) },
    { "0xC109", (reader, _) => new LinkCertificate(reader) },
    { "0x050E", (reader, _) => new CardDownloads(reader) },
    { "0x0502", (reader, _) => new EventsData(reader) },
    { "0x0503", (reader, context) => new FaultsData(reader, context) },
    { "0x0504", (reader, context) => new CardDriverActivity(reader, context) },
    { "0x0505", (reader, _) => new CardVehiclesUsed(reader) },
    { "0x0506", (reader, _) => new CardPlaceDailyWorkPeriod(reader) },
    { "0x0507", (reader, _) => new CurrentUse(reader) },
    { "0x0508", (reader, _) => new ControlActivityDataRecord(reader) },
    { "0x0520", (reader, _) => new Identification(reader) },
    { "0x0521", (reader, _) => new DrivingLicenseInfo(reader) },
    { "0x0522", (reader, _) => new SpecificConditions(reader) },
    { "0x0523", (reader, context) => new VehiclesUnitsUsed(reader, context) },
    { "0x0524", (reader, _) => new GNSSPlaces(reader) },
    { "0x0525", (reader, _) => new DriverCardApplicationIdentificationG2(reader) },
    { "0x0526", (reader, _) => new PlacesAuthentication(reader) },
    { "0x0527", (reader, _) => new GNSSPlacesAuthentication(reader) },
    { "0x0528", (reader, _) => new BorderCrossing(reader) },
    { "0x0529", (reader, context) => new LoadUnloadEntries(reader, context) },
    { "0x0530", (reader, context) => new LoadTypeEntries(reader, context) },
    { "0x0540", (reader, _) => new VuConfiguration(reader) },
        { "0x0002", (reader, _) => new CardIccIdentification(reader) },
        { "0x0005", (reader, _) => new CardChipIdentification(reader) },
        { "0x2F00", (reader, _) => new DIR(reader) },
        { "0x2F01", (reader, _) => new AtrInfo(reader) },
        { "0x0006", (reader, _) => new ExtendedLength(reader) }
    };

    public static ElementaryRegion Create(string fid, CustomBinaryReader reader, ParseContext context)
    {
        // Only the context is checked here; a null reader is passed on unchanged to whichever
        // constructor is chosen.
        if (context == null)
            throw new ArgumentNullException(nameof(context));
        
        if (Registry.TryGetValue(fid, out var factory))
        {
            return factory(reader, context);
        }
        // When Diagnostics is null no warning is recorded, and only the InvalidRegion result shows
        // that the identifier was unknown.
        context.Diagnostics?.Warn("RegionFactory", "UnknownFID", 0, "Unknown FID: " + fid);
        return new InvalidRegion(reader);
    }
}
