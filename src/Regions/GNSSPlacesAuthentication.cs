using ZalroTo.CardReader.Core.Common.Enums;
namespace ZalroTo.CardReader.Core.Regions
{
	public class GNSSPlacesAuthentication : BaseRegions.ElementaryRegion
	{
		private readonly List<GnssAccumulatedDrivingAuthRecord> _records = new();

		public GNSSPlacesAuthentication(CustomBinaryReader reader) : base(reader) { }

		/// <summary>
		/// Normalized newest record index after parsing.
		/// </summary>
		internal ushort NewestRecordIndex { get; private set; }

		/// <summary>
		/// All parsed records, in card order.
		/// </summary>
		internal IReadOnlyList<GnssAccumulatedDrivingAuthRecord> Records => _records;

		protected override void ProcessInternalData(CustomBinaryReader reader)
		{
			// Use header-provided capacity if available; otherwise read no records
			var capacity = RegionModel.GlobalHints.NoOfGnssPlacesAuthenticationRecords ?? 0;

			// First two bytes: newest record index (RecordArrayHeader)
			NewestRecordIndex = reader.ReadUInt16MsbFirst();

			_records.Clear();

			// Clamp capacity to avoid runaway loops if header data is corrupted
			capacity = Math.Clamp(capacity, 0, 10_000); // safety cap

			for (int i = 0; i < capacity; i++)
			{
				try
				{
					DateTime timeStampUtc = reader.ReadTimeReal();

					byte statusRaw = reader.ReadByte();
					AuthStatus status = statusRaw switch
					{
						0x00 => AuthStatus.NotAuthenticated,
						0x01 => AuthStatus.Authenticated,
						_ => AuthStatus.NotAuthenticated // treat RFU as not authenticated when reading
					};
					// Diagnostics: RFU status codes
					if (statusRaw is not 0x00 and not 0x01)
					{
						Diagnostics?.Warn(GetType().Name, nameof(AuthStatus), statusRaw, $"RFU auth status 0x{statusRaw:X2} treated as {nameof(AuthStatus.NotAuthenticated)}");
					}

					_records.Add(new GnssAccumulatedDrivingAuthRecord(timeStampUtc, status));
				}
				catch (Exception)
				{
					// If reading fails, stop parsing early. This is defensive against malformed files.
					break;
				}
			}
			// Diagnostics: normalize invalid NewestRecordIndex
			if (capacity > 0 && NewestRecordIndex >= capacity)
			{
				Diagnostics?.Warn(GetType().Name, nameof(NewestRecordIndex), 0, $"NewestRecordIndex {NewestRecordIndex} >= capacity {capacity}; normalizing with modulo");
				NewestRecordIndex %= (ushort)Math.Max(1, capacity);
			}
		}

		/// <summary>
		/// Convenience: enumerate records starting from the newest according to card cycle rules.
		/// </summary>
		public IEnumerable<GnssAccumulatedDrivingAuthRecord> EnumerateNewestFirst()
		{
			if (_records.Count == 0)
				yield break;

			// Card cycles backward: start at NewestRecordIndex and go to the previous indices.
			int idx = NewestRecordIndex % _records.Count;
			for (int i = 0; i < _records.Count; i++)
			{
				yield return _records[idx];
				idx = (idx - 1 + _records.Count) % _records.Count;
			}
		}

		/// <summary>
		/// Convenience: enumerate records oldest-to-newest.
		/// </summary>
		public IEnumerable<GnssAccumulatedDrivingAuthRecord> EnumerateOldestFirst()
		{
			if (_records.Count == 0)
				yield break;

			// Timeline starts after newest and goes cyclically.
			int idx = (_records.Count == 0) ? 0 : (NewestRecordIndex + 1) % _records.Count;
			for (int i = 0; i < _records.Count; i++)
			{
				yield return _records[idx];
				idx = (idx + 1) % _records.Count;
			}
		}
	}

	/// <summary>
	/// Single GNSS authentication record (authentication status).
	/// </summary>
	public record GnssAccumulatedDrivingAuthRecord(
		DateTime TimeStampUtc,
		AuthStatus AuthenticationStatus
	);
}
