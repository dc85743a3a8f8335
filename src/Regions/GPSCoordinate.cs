/*
 * Holds a position fix; the constructor divides the raw latitude and longitude by 60000, so
 * 3000000 becomes 50.0.
 */
namespace ZalroTo.CardReader.Core.Regions;

public class GPSCoordinate
{
    public GPSCoordinate(byte accuracy, int latitude, int longitude)
    {
        Accuracy = accuracy;
        Latitude = latitude / 60000.0;
        Longitude = longitude / 60000.0;
    }

    public byte Accuracy { get; set; }

    public double Latitude { get; set; }

    public double Longitude { get; set; }
}
