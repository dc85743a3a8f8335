/*
 * Record with value equality that pairs a FID string with a RegionVersion.
 */
using ZalroTo.CardReader.Core.Common.Enums;
namespace ZalroTo.CardReader.Core.RegionModel;
public sealed record RegionKey(string Fid,RegionVersion Version);
