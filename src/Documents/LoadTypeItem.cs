using ZalroTo.CardReader.Core.Common.Enums;

namespace ZalroTo.CardReader.Core.Documents;

/// <summary>一筆貨物類型切換事件（Gen2）。</summary>
public record LoadTypeItem(
    DateTime Date,
    LoadType LoadType);
