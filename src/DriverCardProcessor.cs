/*
 * Reads a driver card stream as a sequence of blocks, each headed by a two-byte file identifier
 * and a one-byte type. Data blocks become regions through RegionFactory and are kept both in card
 * order and in an index keyed by identifier and generation. Certificate blocks are looked up in
 * that index and attached to the matching region. Unknown types are skipped by their length when
 * it looks plausible. At the end of the stream, Gen2 summary counts are attached to the first Gen2
 * application identification.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Contracts;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions;
using ZalroTo.CardReader.Core.Regions.BaseRegions;
using ElementaryRegion = ZalroTo.CardReader.Core.Regions.BaseRegions.ElementaryRegion;

namespace ZalroTo.CardReader.Core;

public class DriverCardProcessor : IDriverCardProcessor
{
    // Store all parsed regions in card order, with linkage to any certificates.
    private readonly List<RegionDescriptor> _orderedDescriptors = new List<RegionDescriptor>();
    /// <summary>
    /// Maps identifier and generation to the latest descriptor with that key. A repeated key
    /// overwrites the entry here while the ordered list keeps both, so certificates attach to the
    /// most recent one.
    /// </summary>
    private readonly Dictionary<RegionKey, RegionDescriptor> _descriptorIndex = new Dictionary<RegionKey, RegionDescriptor>();
    private readonly CustomBinaryReader _reader;
    private readonly ParseContext _context;

    public DriverCardProcessor(CustomBinaryReader reader, ParseContext context)
    {
        _reader = reader;
        _context = context;
    }

    public IParseDiagnostics Diagnostics => _context?.Diagnostics;

    public ICollection<ElementaryRegion> Data()
    {
        var allRegions = new List<ElementaryRegion>();
        allRegions.AddRange(_orderedDescriptors.Select(d => d.ParsedRegion));
        return allRegions;
    }

    public IReadOnlyList<RegionDescriptor> DataDescriptors()
    {
        return _orderedDescriptors.AsReadOnly();
    }

    public void Process()
    {
        if (_context == null)
        {
            throw new InvalidOperationException("ParseContext cannot be null.");
        }

        try
        {
            // The loop ends in one of three ways: the short read below at the end of the stream,
            // an unknown block that cannot be skipped, or a reader exception that is logged and
            // rethrown below.
            while (_reader.BaseStream.CanRead)
            {
                long startPosition = _reader.BaseStream.Position;
                byte[] fidBytes = _reader.ReadBytes(2);
                if (fidBytes == null || fidBytes.Length != 2)
                {
                    break;
                }

                var fidHex = BCDHelper.ToHexString(fidBytes);
                // Types 0 and 2 are Gen1 and Gen2 data, and 1 and 3 are their certificates; any
                // other value takes the unknown-block path.
                int blockType = _reader.ReadByte();

                // Certificate block
                if (blockType == 1)
                {
                    AttachCertificateToRegion(fidHex);
                    continue;
                }

                // Gen2 certificate block
                if (blockType == 3)
                {
                    AttachCertificateToRegionGen2(fidHex);
                    continue;
                }

                // Try known block types first (Gen1 and Gen2 data)
                if (blockType == 0 || blockType == 2)
                {
                    // Rewind to the start of the block
                    _reader.BaseStream.Position = startPosition;
                    try
                    {
                        // Because of the rewind, the factory reads the full header itself. The key
                        // prefers the identifier the region reports and falls back to the one read
                        // here.
                        ElementaryRegion elementaryRegion = RegionFactory.Create(fidHex, _reader, _context);
                        var key = new RegionKey(elementaryRegion.Fid ?? fidHex, blockType == 2 ? RegionVersion.Gen2 : RegionVersion.Gen1);
                        var descriptor = new RegionDescriptor(key, elementaryRegion, null);
                        _orderedDescriptors.Add(descriptor);
                        _descriptorIndex[key] = descriptor;
                        continue;
                    }
                    catch (Exception ex)
                    {
                        // A failing region is logged and skipped rather than ending the parse, so
                        // the regions already read are kept.
                        _context.Diagnostics?.Warn("DriverCardProcessor", "RegionFactory", 0,
                            $"Failed to create region for FID {fidHex}: {ex.Message}");
                        continue;
                    }
                }

                // Unknown block - try to skip it
                if (!TrySkipUnknownRegion(fidHex, (byte)blockType))
                {
                    // Reading stops here because the start of the next block cannot be found.
                    _context.Diagnostics?.Warn("DriverCardProcessor", "UnknownRegionType", (byte)blockType,
                        $"Failed to skip unknown region type {blockType} for FID {fidHex}");
                    break;
                }
                else
                {
                    _context.Diagnostics?.Warn("DriverCardProcessor", "UnknownRegionType", (byte)blockType,
                        $"Skipped unknown region type {blockType} for FID {fidHex}");
                }
            }

            // Post-process: extract Gen2 summaries and attach to DriverCardApplicationIdentification
            PostProcessGen2Summaries();
        }
        catch (Exception ex)
        {
            _context.Diagnostics?.Warn("DriverCardProcessor", "Process", 0, $"Processing failed: {ex.Message}");
            throw;
        }
    }

    private void PostProcessGen2Summaries()
    {
        // Only the first Gen2 application identification is used; without one, no summary is
        // built.
        var appIdentDesc = _orderedDescriptors.FirstOrDefault(d => d.ParsedRegion is DriverCardApplicationIdentificationG2);
        if (appIdentDesc == null)
        {
            return;
        }

        var g2 = (DriverCardApplicationIdentificationG2)appIdentDesc.ParsedRegion;
        // Declared capacities come from the identification region, cast to int. Each actual count
        // sums the Records of every region of that type, with null Records counting as zero; for
        // example, two BorderCrossing regions with 3 and 5 records give BorderCrossingsCount 8.
        var extras = new Gen2Extras
        {
            NoOfBorderCrossingRecords = (int)g2.NumberOfBorderCrossingRecords,
            NoOfLoadUnloadRecords = (int)g2.NumberOfLoadUnloadRecords,
            NoOfLoadTypeEntryRecords = (int)g2.NumberOfLoadTypeEntryRecords,
            VuConfigurationLength = (int)g2.VuConfigurationLengthRange,
            ContainsAuthenticationRecords = _orderedDescriptors.Any(d => d.ParsedRegion is PlacesAuthentication || d.ParsedRegion is GNSSPlacesAuthentication),
            BorderCrossingsCount = _orderedDescriptors.Select(d => d.ParsedRegion).OfType<BorderCrossing>().Sum(b => b.Records?.Count ?? 0),
            LoadUnloadCount = _orderedDescriptors.Select(d => d.ParsedRegion).OfType<LoadUnloadEntries>().Sum(l => l.Records?.Count ?? 0),
            LoadTypeEntriesCount = _orderedDescriptors.Select(d => d.ParsedRegion).OfType<LoadTypeEntries>().Sum(l => l.Records?.Count ?? 0),
            GnssPlacesCount = _orderedDescriptors.Select(d => d.ParsedRegion).OfType<GNSSPlaces>().Sum(g => g.Records?.Count ?? 0),
            GnssPlacesAuthCount = _orderedDescriptors.Select(d => d.ParsedRegion).OfType<GNSSPlacesAuthentication>().Sum(g => g.Records?.Count ?? 0)
        };

        var vuConfiguration = _orderedDescriptors.Select(d => d.ParsedRegion).OfType<VuConfiguration>().FirstOrDefault();
        if (vuConfiguration != null)
        {
            extras.VuConfigurationBlob = vuConfiguration.Payload;
        }

        appIdentDesc.Gen2 = extras;
    }

    private void AttachCertificateToRegionGen2(string currentFid)
    {
        // The suffix makes AttachCertificateToRegion look up the Gen2 key instead of the Gen1 one.
        currentFid += "-G2";
        AttachCertificateToRegion(currentFid);
    }

    private ElementaryRegion CreateRegionGen2(string currentFid)
    {
        return RegionFactory.Create(currentFid, _reader, _context);
    }

    private ElementaryRegion CreateRegion(string currentFid)
    {
        return RegionFactory.Create(currentFid, _reader, _context);
    }

    private void AttachCertificateToRegion(string currentFid)
    {
        bool isGen2 = currentFid != null && currentFid.EndsWith("-G2", StringComparison.OrdinalIgnoreCase);
        // Strips the three-character suffix for the lookup, so "0501-G2" becomes key ("0501",
        // Gen2), while a plain identifier maps to Gen1.
        var key = new RegionKey(isGen2 ? currentFid[..^3] : currentFid, isGen2 ? RegionVersion.Gen2 : RegionVersion.Gen1);

        // A certificate is matched only against regions already seen, so one whose region is not
        // parsed yet is read past and dropped. A read failure here is swallowed.
        if (!_descriptorIndex.TryGetValue(key, out var descriptor) || descriptor == null)
        {
            // No region found yet; just skip over certificate payload
            try
            {
                uint certificateLen = _reader.ReadUInt16MsbFirst();
                _ = _reader.ReadBytes((int)certificateLen);
            }
            catch
            {
                // EOF or invalid data
            }
            return;
        }

        // The certificate has a two-byte big-endian length prefix, and its bytes are stored as hex
        // on both the region and the descriptor.
        uint certLen = _reader.ReadUInt16MsbFirst();
        var certBytes = _reader.ReadBytes((int)certLen);
        var certHex = BCDHelper.ToHexString(certBytes);

        descriptor.ParsedRegion.SetCertificate(certHex);
        descriptor.CertificateHex = certHex;
    }

    private bool TrySkipUnknownRegion(string currentFid, byte type)
    {
        try
        {
            int length = _reader.ReadUInt16MsbFirst();
            // Only lengths from 1 to 9999 are skipped; for example, 0x0010 seeks 16 bytes forward.
            // Zero or any larger value returns false and ends the parse.
            if (length > 0 && length < 10000) // Sanity check
            {
                _reader.BaseStream.Seek(length, SeekOrigin.Current);
                return true;
            }
        }
        catch
        {
            _context.Diagnostics.Warn("DriverCardProcessor", "UnknownRegionType", type, $"[ZalroTo] Failed to skip unknown region type {type} for FID {currentFid} at position {_reader.BaseStream.Position - 1}");
        }
        return false;
    }
}
