namespace ZalroTo.CardReader.Core.Documents;

/// <summary>一筆貨物裝卸位置事件（Gen2）。</summary>
public record LoadUnloadItem(
    DateTime Date,
    double Latitude,
    double Longitude,
    ushort Accuracy);
