namespace ZalroTo.CardReader.Core.Common.Enums;

/// <summary>駕駛員活動類型。</summary>
public enum ActivityType : int
{
    /// <summary>休息。</summary>
    Break = 0,
    /// <summary>待命。</summary>
    Available = 1,
    /// <summary>工作。</summary>
    Work = 2,
    /// <summary>駕駛。</summary>
    Driving = 3
}
