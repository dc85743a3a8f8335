/*
 * Parses a cyclic array of load-type entries: a two-byte newest-record index, then up to the
 * hinted number of records, each a timestamp followed by one type byte mapped to LoadType. The
 * record count comes from GlobalHints and is clamped to 10,000; parsing stops at the first failed
 * read and keeps the entries already read. After parsing, an out-of-range newest index is reduced
 * modulo capacity. Both enumerators use that index to walk the stored list as a ring, in either
 * time order.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions;

public class LoadTypeEntries : BaseRegions.ElementaryRegion
{
	private readonly ParseContext _context;
	private readonly List<CardLoadTypeEntry> _records = new();

	public LoadTypeEntries(CustomBinaryReader reader, ParseContext context) : base(reader)
	{
		_context = context;
	}

	public ushort NewestRecordIndex { get; private set; }
	public IReadOnlyList<CardLoadTypeEntry> Records => _records;

	protected override void ProcessInternalData(CustomBinaryReader reader)
	{
		// A missing hint gives zero records, but the two-byte index header is still consumed.
		var capacity = GlobalHints.NoOfLoadTypeEntryRecords ?? 0;
		NewestRecordIndex = reader.ReadUInt16MsbFirst();
		_records.Clear();

		capacity = Math.Clamp(capacity, 0, 10_000);
		for (int i = 0; i < capacity; i++)
		{
			try
			{
				var timestamp = reader.ReadTimeReal();
				var rawType = reader.ReadByte();
				var loadType = rawType switch
				{
					0x00 => LoadType.Undefined,
					0x01 => LoadType.Goods,
					0x02 => LoadType.Passengers,
					_ => LoadType.Undefined
				};
				// Diagnostics: RFU load types
				if (rawType is not 0x00 and not 0x01 and not 0x02)
				{
					Diagnostics?.Warn(GetType().Name, nameof(LoadType), rawType, $"RFU loadType value 0x{rawType:X2} encountered; treated as {nameof(LoadType.Undefined)}");
				}
				_records.Add(new CardLoadTypeEntry(timestamp, loadType));
			}
			catch (Exception)
			{
				break;
			}
		}
		// Diagnostics: normalize invalid NewestRecordIndex
		if (capacity > 0 && NewestRecordIndex >= capacity)
		{
			Diagnostics?.Warn(GetType().Name, nameof(NewestRecordIndex), 0, $"NewestRecordIndex {NewestRecordIndex} >= capacity {capacity}; normalizing with modulo");
			// For example, capacity 5 and index 7 give 2.
			NewestRecordIndex %= (ushort)Math.Max(1, capacity);
		}
	}

	public IEnumerable<CardLoadTypeEntry> EnumerateNewestFirst()
	{
		if (_records.Count == 0)
			yield break;
		var n = _records.Count;
		// Taking the modulo by the parsed count keeps the index valid when fewer records than
		// capacity were read; with n=4 and idx=2 the yield order is 2, 1, 0, 3.
		var idx = NewestRecordIndex % n;
		// Walk backwards through circular buffer order
		for (int i = 0; i < n; i++)
		{
			yield return _records[(idx - i + n) % n];
		}
	}

	public IEnumerable<CardLoadTypeEntry> EnumerateOldestFirst()
	{
		if (_records.Count == 0)
			yield break;
		// Starts just after the newest record, so with n=4 and index 2 the order is 3, 0, 1, 2.
		var idx = (_records.Count == 0) ? 0 : (NewestRecordIndex + 1) % _records.Count;
		for (int i = 0; i < _records.Count; i++)
		{
			yield return _records[idx];
			idx = (idx + 1) % _records.Count;
		}
	}
}

public record CardLoadTypeEntry(DateTime TimeStampUtc, LoadType LoadType);

public record CardLoadTypeEntriesRegion(
	ushort NewestRecordIndex,
	IReadOnlyList<CardLoadTypeEntry> Records
);
