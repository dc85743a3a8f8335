/*
 * Slot index; zero, the default value, selects the driver slot.
 */
namespace ZalroTo.CardReader.Core.Common.Enums;
/// <summary>Generation-2 driver card slot identifier.</summary>
public enum SlotType
{
    Driver = 0,
    Co_Driver = 1
}
