namespace ZalroTo.CardReader.Core.Documents;

/// <summary>一筆跨境事件（Gen2）。<c>GeoRawBytes</c> 為附著的原始位置資料。</summary>
public record BorderCrossingItem(
    DateTime Date,
    byte[] GeoRawBytes);
