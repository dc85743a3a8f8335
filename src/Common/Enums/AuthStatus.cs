namespace ZalroTo.CardReader.Core.Common.Enums;

/// <summary>卡片認證狀態。</summary>
public enum AuthStatus : byte
{
    /// <summary>未認證。</summary>
    NotAuthenticated = 0,
    /// <summary>已認證。</summary>
    Authenticated = 1
}
