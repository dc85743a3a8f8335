/*
 * No member has value zero, so default(OperationType) has no name.
 */
namespace ZalroTo.CardReader.Core.Common.Enums;
/// <summary>
/// Load / unload operation type.
/// </summary>
public enum OperationType : byte
{
    Load = 1,
    Unload = 2,
    Both = 3
}
