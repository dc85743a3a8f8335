/*
 * Holds an accuracy byte and converts raw latitude and longitude values to doubles by dividing
 * them by 60000, so 3000000 becomes 50.0.
 */
namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class GPSCoordinate
{
    public GPSCoordinate(byte accuracy, int latitude, int longitude)
    {
        Accuracy = accuracy;
        Latitude = latitude / 60000d;
        Longitude = longitude / 60000d;
    }

    public byte Accuracy { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
}
