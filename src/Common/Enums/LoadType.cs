/*
 * Byte-backed load kind; zero, the default value, is Undefined.
 */
namespace ZalroTo.CardReader.Core.Common.Enums;
/// <summary>
/// Load type.
/// </summary>
public enum LoadType : byte
{
    Undefined = 0,
    Goods = 1,
    Passengers = 2
}
