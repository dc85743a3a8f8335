/*
 * Decodes the driving licence region in three consecutive reads from the shared reader. The
 * issuing authority is read as a name string, the issuing nation as one byte widened to uint, and
 * the licence number as a 16-character string. Each read starts where the previous one stopped, so
 * the order fixes the layout.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    /// <summary>
    /// This region contains information about the driver’s license which has been issued by EU member state in the past, 
    /// including the previously used card and license numbers.
    /// </summary>
    public class DrivingLicenseInfo : ElementaryRegion
    {
        public string DrivingLicenseIssuingAuthority { get; set; }

        public uint DrivingLicenseIssuingNation { get; set; }

        public string DrivingLicenseNumber { get; set; }

        public DrivingLicenseInfo(CustomBinaryReader reader)
            : base(reader)
        { }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            DrivingLicenseIssuingAuthority = reader.ReadNameString();
            DrivingLicenseIssuingNation = reader.ReadByte();
            DrivingLicenseNumber = reader.ReadString(16);
        }
    }
}
