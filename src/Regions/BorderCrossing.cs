/*
 * Parses the border-crossing region: a big-endian newest-record index, then fixed-layout records.
 * Each record holds the countries left and entered, the crossing time, an embedded GNSS fix and an
 * odometer reading. Reading stops when the region's bytes run out, a global record limit is
 * reached or too few bytes remain. Records keeps the stored order and is not reordered by the
 * newest index.
 */
using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions;


public class BorderCrossing : ElementaryRegion
{
    public List<CardBorderCrossingRecord> Records { get; private set; } = new();

    public BorderCrossing(CustomBinaryReader reader) : base(reader) { }

    public ushort NewestRecordIndex { get; private set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        try
        {
            // The end offset is taken before the index is read, so the two index bytes count
            // toward Length.
            long end = reader.BaseStream.Position + Length;
            NewestRecordIndex = reader.ReadUInt16MsbFirst();
            // A missing hint becomes 0, which the loop treats as no limit, so only the byte bound
            // stops it.
            int max = RegionModel.GlobalHints.NoOfBorderCrossingRecords.GetValueOrDefault();
            int count = 0;
            while ((max == 0 || count < max) && reader.BaseStream.Position < end)
            {
                long remaining = end - reader.BaseStream.Position;
                // When fewer than 22 bytes remain, the tail is skipped as a partial record instead
                // of being read.
                if (remaining < 22) break; // minimum record size
                byte countryLeft = reader.ReadByte();
                byte countryEntered = reader.ReadByte();
                DateTime timestamp = reader.ReadTimeReal();
                DateTime fixTime = reader.ReadTimeReal();
                byte accuracy = reader.ReadByte();
                byte[] coords = reader.ReadBytes(6);
                // Only the exact byte value 1 counts as authenticated; any other value reads as
                // false.
                bool auth = reader.ReadByte() == 1;
                uint odo = reader.ReadUInt32MsbFirst();
                var gnss = new GnssPlaceAuthRecord(fixTime, accuracy, coords, auth);
                var rec = new CardBorderCrossingRecord(countryLeft, countryEntered, timestamp, gnss, odo);
                // A record is added only after all its fields are read, so if a read throws, the
                // catch keeps the records already parsed and drops the partial one.
                Records.Add(rec);
                count++;
            }
        }
        catch (Exception)
        {
        }
    }
}

/// <summary>
/// GNSS place authentication record of a border crossing.
/// </summary>
public record GnssPlaceAuthRecord(DateTime FixTimeUtc, byte AccuracyMeters, byte[] GeoCoordinates, bool Authenticated);
/// <summary>
/// Border crossing record including embedded GNSS place auth and odometer.
/// </summary>
/// <param name="CountryLeft">Country departed from.</param>
/// <param name="CountryEntered">Country entered.</param>
/// <param name="TimeStampUtc">Time of the crossing.</param>
/// <param name="Gnss">Authenticated GNSS position.</param>
/// <param name="VehicleOdometerKm">Odometer in km.</param>
public record CardBorderCrossingRecord(byte CountryLeft, byte CountryEntered, DateTime TimeStampUtc, GnssPlaceAuthRecord Gnss, uint VehicleOdometerKm);
