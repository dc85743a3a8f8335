/*
 * Parses a place authentication elementary file into a circular buffer of timestamp and status
 * records. The record count comes from GlobalHints.NoOfPlacesAuthenticationRecords, not from the
 * file. The two-byte newest-record index read first lets the two enumerators walk the buffer in
 * either time order. Parsing runs from the ElementaryRegion constructor, which then skips ahead to
 * the declared region length.
 */
using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class PlacesAuthentication : ElementaryRegion
    {
        internal ushort NewestRecordIndex { get; private set; }
        private readonly List<PlaceAuthStatusRecord> _records = new();
        internal IReadOnlyList<PlaceAuthStatusRecord> Records => _records;
        public PlacesAuthentication(CustomBinaryReader reader) : base(reader)
        {
        }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            // With no hint the capacity is 0, so only the index is consumed and no records are
            // read.
            var capacity = GlobalHints.NoOfPlacesAuthenticationRecords ?? 0;
            NewestRecordIndex = reader.ReadUInt16MsbFirst();
            _records.Clear();

            // Clamp configured capacity between 0 and 10,000
            capacity = Math.Clamp(capacity, 0, 10_000);

            // Iterate up to configured capacity, but stop early if stream ends or parsing fails.
            for (var i = 0; i < capacity; i++)
            {
                // Each record is a TimeReal followed by one status byte; a read failure ends the
                // loop and keeps the records already read.
                try
                {
                    var timeStamp = reader.ReadTimeReal();
                    var statusByte = reader.ReadByte();
                    var status = statusByte switch
                    {
                        0 => AuthStatus.NotAuthenticated,
                        1 => AuthStatus.Authenticated,
                        _ => AuthStatus.NotAuthenticated
                    };
                    // Status codes other than 0 and 1 still map to NotAuthenticated but are also
                    // reported as a warning.
                    if (statusByte != 0 && statusByte != 1)
                    {
                        Diagnostics?.Warn(GetType().Name, "AuthStatus", statusByte, $"RFU auth status 0x{statusByte:X2} treated as NotAuthenticated");
                    }
                    _records.Add(new PlaceAuthStatusRecord(timeStamp, status));
                }
                catch (Exception)
                {
                    // Stop if stream cannot provide enough bytes for a full record or encounter parse errors
                    break;
                }
            }

            // Normalize NewestRecordIndex if out of range
            if (capacity > 0 && NewestRecordIndex >= capacity)
            {
                // For example, index 12 with capacity 10 becomes 2. The check uses the hint
                // capacity, not the number of records actually read.
                Diagnostics?.Warn(GetType().Name, "NewestRecordIndex", 0, $"NewestRecordIndex {NewestRecordIndex} >= capacity {capacity}; normalizing with modulo");
                NewestRecordIndex = (ushort)(NewestRecordIndex % Math.Max(1, capacity));
            }
        }

        internal IEnumerable<PlaceAuthStatusRecord> EnumerateNewestFirst()
        {
            // Walks backwards from the newest slot and wraps past zero; with 3 records and index
            // 1, the order is 1, 0, 2.
            if (_records.Count == 0) yield break;
            // Normalize pointer defensively
            int idx = NewestRecordIndex % _records.Count;
            for (int i = 0; i < _records.Count; i++)
            {
                yield return _records[idx];
                idx = (idx - 1 + _records.Count) % _records.Count;
            }
        }

        internal IEnumerable<PlaceAuthStatusRecord> EnumerateOldestFirst()
        {
            if (_records.Count == 0) yield break;
            // Starts just after the newest slot and wraps forward; with 3 records and index 1, the
            // order is 2, 0, 1.
            int idx = _records.Count == 0 ? 0 : (NewestRecordIndex + 1) % _records.Count;
            for (int i = 0; i < _records.Count; i++)
            {
                yield return _records[idx];
                idx = (idx + 1) % _records.Count;
            }
        }
    }

    public record PlaceAuthStatusRecord(DateTime TimeStampUtc, AuthStatus AuthenticationStatus);
}
