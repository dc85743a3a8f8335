namespace ZalroTo.CardReader.Core.Documents;

/// <summary>
/// Configures the mapping from <see cref="Contracts.IDriverCard"/> to <see cref="DriverCardDocument"/>.
/// </summary>
public sealed class DriverCardDocumentOptions
{
    /// <summary>
    /// When <c>true</c>, the card's <see cref="RegionModel.RegionDescriptor"/> descriptors are
    /// forwarded via <see cref="DriverCardDocument.RawDescriptors"/>. Default: <c>false</c>.
    /// </summary>
    public bool IncludeRawDescriptors { get; init; } = false;
}
