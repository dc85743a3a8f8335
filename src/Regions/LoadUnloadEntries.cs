/*
 * Parses a cyclic array of load/unload records after a two-byte newest-record index, reading up to
 * the hinted count (clamped to 10,000) and stopping at the first failed read. Each record is, in
 * order, an operation byte, a timestamp, a GNSS place read by EntryGNSSPlaceRecord, an
 * authentication byte and a three-byte odometer value.
 */
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.RegionModel;

namespace ZalroTo.CardReader.Core.Regions;

public class LoadUnloadEntries : BaseRegions.ElementaryRegion
{
	private readonly ParseContext _context;
	private readonly List<CardLoadUnloadRecord> _records = new();

	public LoadUnloadEntries(CustomBinaryReader reader, ParseContext context) : base(reader)
	{
		_context = context;
	}

	public ushort NewestRecordIndex { get; private set; }
	public IReadOnlyList<CardLoadUnloadRecord> Records => _records;

	protected override void ProcessInternalData(CustomBinaryReader reader)
	{
		var capacity = GlobalHints.NoOfLoadUnloadRecords ?? 0;
		NewestRecordIndex = reader.ReadUInt16MsbFirst();
		_records.Clear();

		capacity = Math.Clamp(capacity, 0, 10_000);
		for (int i = 0; i < capacity; i++)
		{
			try
			{
				// OperationType is a single byte
				var opRaw = reader.ReadByte();
				// Unrecognised bytes, including 0x00, are cast through unchanged instead of being
				// rejected.
				var op = opRaw switch
				{
					0x01 => OperationType.Load,
					0x02 => OperationType.Unload,
					0x03 => OperationType.Both,
					_ => (OperationType)opRaw
				};
				var ts = reader.ReadTimeReal();
				// Parse GNSS place record using EntryGNSSPlaceRecord then extract simple subset
				var gnssAuthRec = new EntryGNSSPlaceRecord(reader);
				// Only the value 1 counts as authenticated; every other byte gives false.
				var authOk = reader.ReadByte() == 1;
				var odo = reader.ReadUInt24MsbFirst();
				var gnss = new GnssPlaceAuthSimpleRecord(gnssAuthRec.TimeStamp, gnssAuthRec.GeoCoordinates, authOk);
				_records.Add(new CardLoadUnloadRecord(op, ts, gnss, odo));
			}
			catch (Exception)
			{
				break;
			}
		}
	}

	public IEnumerable<CardLoadUnloadRecord> EnumerateNewestFirst()
	{
		if (_records.Count == 0)
			yield break;
		var n = _records.Count;
		// The modulo by the read count keeps any header index within the list.
		var idx = NewestRecordIndex % n;
		for (int i = 0; i < n; i++)
		{
			yield return _records[(idx - i + n) % n];
		}
	}

	/// <summary>
	/// Reverses the newest-first walk; with n=3 and index 0, newest-first gives 0, 2, 1, so this
	/// yields 1, 2, 0.
	/// </summary>
	public IEnumerable<CardLoadUnloadRecord> EnumerateOldestFirst() => EnumerateNewestFirst().Reverse();
}

public record CardLoadUnloadRecord(
	OperationType OperationType,
	DateTime TimeStampUtc,
	GnssPlaceAuthSimpleRecord Gnss,
	uint VehicleOdometerKm
);

public record CardLoadUnloadRegion(
	ushort NewestRecordIndex,
	IReadOnlyList<CardLoadUnloadRecord> Records
);
