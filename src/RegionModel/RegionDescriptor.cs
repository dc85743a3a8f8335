/*
 * Holds one parsed region together with its FID and version key, optional raw bytes, certificate
 * hex and Gen2 extras, and stamps the UTC time at construction.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.RegionModel;

public sealed class RegionDescriptor
{
    public RegionDescriptor(RegionKey key, ElementaryRegion parsed, byte[]? rawPayload = null)
    {
        Key = key;
        RawPayload = rawPayload;
        ParsedRegion = parsed;
        // Set once here; later changes to the settable properties leave it unchanged.
        ParsedAtUtc = DateTime.UtcNow;
    }

    public RegionKey Key { get; }
    public string Fid => Key.Fid;
    public RegionVersion Version => Key.Version;
    public byte[]? RawPayload { get; set; }
    public ElementaryRegion? ParsedRegion { get; set; }
    public string? CertificateHex { get; set; }
    public Gen2Extras? Gen2 { get; set; }
    public DateTime ParsedAtUtc { get; }
}
