/*
 * Reads an entry time and a single authentication status byte. The type is marked obsolete and
 * hidden from editor completion, and its obsolete message points uses to the type of the same name
 * in the Models namespace.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

[Obsolete("This SubRegions type is deprecated. Use ZalroTo.CardReader.Core.Regions.Models." + nameof(PlaceAuthStatusRecord) + " instead.")]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public class PlaceAuthStatusRecord : BaseSubRegion
{
    public PlaceAuthStatusRecord(CustomBinaryReader reader) : base(reader)
    {
    }

    public DateTime EntryTime { get; set; }

    public uint AuthenticationStatus { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        EntryTime = reader.ReadTimeReal();

        AuthenticationStatus = reader.ReadByte();
    }
}
