/*
 * Reads a region holding one time value, the last card download, through ReadTimeReal and keeps it
 * for internal use.
 */
using System;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// This region contains the time of the last download of the card.
    /// </summary>
    public class CardDownloads : ElementaryRegion
    {
        public CardDownloads(CustomBinaryReader reader)
            : base(reader)
        { }

        internal DateTime LastCardDownload { get; set; }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            LastCardDownload = reader.ReadTimeReal();
        }
    }
}
