/*
 * Reads the holder's surname and first names as name strings, then a birth date in the Datef form,
 * then a two-character preferred language code, all in that order from the shared reader.
 */
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions.SubRegions;

public class DriverCardHolderIdentification : BaseSubRegion
{
    public DriverCardHolderIdentification(CustomBinaryReader reader) : base(reader)
    {
    }

    public string CardHolderSurname { get; set; }

    public string CardHolderFirstNames { get; set; }

    public DateTime CardHolderBirthDate { get; set; }

    public string CardHolderPreferredLanguage { get; set; }

    protected override void ProcessInternalData(CustomBinaryReader reader)
    {
        CardHolderSurname = reader.ReadNameString();

        CardHolderFirstNames = reader.ReadNameString();

        CardHolderBirthDate = reader.ReadDatef();

        // The language code is neither trimmed nor checked, so it holds exactly what the two bytes
        // decode to.
        CardHolderPreferredLanguage = reader.ReadString(2);
    }
}
