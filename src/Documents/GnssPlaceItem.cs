namespace ZalroTo.CardReader.Core.Documents;

/// <summary>一筆 GNSS 位置記錄（Gen2）。</summary>
public record GnssPlaceItem(
    DateTime Date,
    double Latitude,
    double Longitude,
    ushort Accuracy,
    long Odometer,
    TimeSpan EngineRunningTime);
