/*
 * Base for nested records that parse in their constructor, so ProcessInternalData runs before the
 * subclass constructor body.
 */
namespace ZalroTo.CardReader.Core.Regions.BaseRegions
{
    public abstract class BaseSubRegion : BaseRegion
    {
        protected BaseSubRegion(CustomBinaryReader reader) : base(reader)
        {
            ProcessInternal(reader);
        }

        private void ProcessInternal(CustomBinaryReader reader)
        {
            ProcessInternalData(reader);
        }
    }
}
