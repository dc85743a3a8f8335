/*
 * Decodes the card holder's names, birth date and preferred language from the same reader. The
 * fields come in this order: surname, first names, a date read through ReadDatef, then a
 * two-character language code.
 */
using System;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class DriverCardHolderIdentification : BaseSubRegion
    {
        public DriverCardHolderIdentification(CustomBinaryReader reader)
            : base(reader)
        { }

        public string CardHolderSurname { get; set; }

        public string CardHolderFirstNames { get; set; }

        public DateTime CardHolderBirthDate { get; set; }

        public string CardHolderPreferredLanguage { get; set; }

        /// <summary>
        /// String concatenation treats a null part as empty, so a missing surname yields the first
        /// names followed by a single trailing space.
        /// </summary>
        public string FullName => CardHolderFirstNames + " " + CardHolderSurname;

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            CardHolderSurname = reader.ReadNameString();
            CardHolderFirstNames = reader.ReadNameString();
            CardHolderBirthDate = reader.ReadDatef();
            CardHolderPreferredLanguage = reader.ReadString(2);
        }
    }
}
