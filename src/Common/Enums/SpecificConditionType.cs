namespace ZalroTo.CardReader.Core.Common.Enums;
/// <summary>Specific condition codes.</summary>
public enum SpecificConditionType : byte
{
    /// <summary>
    /// Represents no specific condition type.
    /// </summary>
    /// <remarks>This constant can be used to indicate the absence of a condition or to provide a default
    /// value when no specific condition is applicable.</remarks>
    None = 0,

    /// <summary>
    /// Ferry Train exception.
    /// </summary>
    FerryTrain = 1,

    /// <summary>
    /// Out of scope
    /// </summary>
    OutOfScope = 2,

    /// <summary>
    /// RFU
    /// </summary>
    RFU = 0xFF
}
