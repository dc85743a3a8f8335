/*
 * An immutable value pairing a fix time, an accuracy byte, raw coordinate bytes and an
 * authentication flag.
 */
namespace ZalroTo.CardReader.Core.Regions.Models;

public sealed record GnssPlaceAuthRecord(
    DateTime FixTimeUtc,
    byte AccuracyMeters,
    byte[] GeoCoordinates,
    bool Authenticated);
