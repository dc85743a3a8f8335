/*
 * Reads a GNSS position entry: a TimeReal timestamp followed by the coordinates that ReadGPS turns
 * into a GPSCoordinate. PlaceRecord reads this entry only when the hint names a Gen2 card.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class EntryGNSSPlaceRecord : BaseSubRegion
{
    public EntryGNSSPlaceRecord(CustomBinaryReader reader) : base(reader)
    {
    }

    public DateTime TimeStamp { get; set; }

    public Regions.GPSCoordinate GeoCoordinates { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        TimeStamp = reader.ReadTimeReal();

        GeoCoordinates = reader.ReadGPS();
    }
}
