/*
 * Abstract base for parsed card regions: it holds the shared reader, an optional diagnostics sink,
 * and the region type and length that subclasses fill in. The base constructor only stores the
 * reader; subclasses decide when to parse.
 */
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions.BaseRegions
{
    public abstract class BaseRegion
    {
        protected long RegionLength = 0;
        protected int RegionType = 0;

        protected abstract void ProcessInternalData(CustomBinaryReader reader);

        protected BaseRegion(CustomBinaryReader reader)
        {
            Reader = reader;
        }

        protected CustomBinaryReader Reader { get; }

        /// <summary>
        /// Optional diagnostics sink provided by the composition root (library).
        /// </summary>
        protected Helpers.IParseDiagnostics? Diagnostics { get; private set; }

        internal void AttachDiagnostics(Helpers.IParseDiagnostics diag) => Diagnostics = diag;

        /// <summary>
        /// A type code of 2 marks a Gen2 region; setting this to false writes 0, which overwrites
        /// any other type code read earlier.
        /// </summary>
        protected bool IsGen2
        {
            get => RegionType == 2;
            set => RegionType = (value ? 2 : 0);
        }


        protected virtual long Length => RegionLength;
    }
}
