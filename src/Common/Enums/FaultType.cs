/*
 * Byte-backed fault type, kept as the raw code read from a fault record.
 */
namespace ZalroTo.CardReader.Core.Common.Enums;

/// <summary>
/// Type of a recorded fault.
/// </summary>
public enum FaultType : byte
{
}
