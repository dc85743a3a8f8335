namespace ZalroTo.CardReader.Core.Regions
{
	public class InvalidRegion : BaseRegions.ElementaryRegion
	{
		public InvalidRegion(CustomBinaryReader reader) : base(reader) { }

		protected override void ProcessInternalData(CustomBinaryReader reader)
		{
			// Intentionally ignore data for unsupported/invalid regions
		}
	}
}
