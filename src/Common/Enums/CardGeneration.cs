namespace ZalroTo.CardReader.Core.Common.Enums;

/// <summary>卡片世代（第一代、第二代 V1、第二代 V2）。</summary>
public enum CardGeneration : int
{
    /// <summary>第一代。</summary>
    Gen1 = 0x0000,
    /// <summary>第二代 V1。</summary>
    Gen2_V1 = 0x0100,
    /// <summary>第二代 V2。</summary>
    Gen2_V2 = 0x0101,
    Unknown = 0x0102
}
