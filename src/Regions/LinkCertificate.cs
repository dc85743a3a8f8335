/*
 * Reads nothing from the reader here and only logs a diagnostic warning through Diagnostics, when
 * one is set.
 */
namespace ZalroTo.CardReader.Core.Regions
{
	public class LinkCertificate : BaseRegions.ElementaryRegion
	{
		public LinkCertificate(CustomBinaryReader reader) : base(reader) { }

		protected override void ProcessInternalData(CustomBinaryReader reader)
		{
			Diagnostics?.Warn(nameof(LinkCertificate), "NotImplemented", 0, "Certificate payload parsing is not implemented yet.");
		}
	}
}
