/*
 * Parses the specific conditions elementary file as a sequence of records, each a TimeReal and a
 * condition-type byte. The count is read from GlobalHints.NoOfSpecificConditionRecords, or 0x70
 * when that hint is absent.
 */
using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.RegionModel;
using ZalroTo.CardReader.Core.Regions.BaseRegions;

namespace ZalroTo.CardReader.Core.Regions
{
    public class SpecificConditions : ElementaryRegion
    {
        private readonly List<SpecificConditionRecord> _records = new();
        internal IReadOnlyList<SpecificConditionRecord> Records => _records;

        public SpecificConditions(CustomBinaryReader reader) : base(reader)
        {
        }

        protected override void ProcessInternalData(CustomBinaryReader reader)
        {
            var capacity = GlobalHints.NoOfSpecificConditionRecords ?? 0x70; // CAL default

            // Negative hints become 0 and very large ones are capped at 100,000 to bound the loop.
            // The ElementaryRegion constructor then skips past any unread bytes within the
            // declared length.
            capacity = Math.Clamp(capacity, 0, 100_000);
            _records.Clear();
            for (int i = 0; i < capacity; i++)
            {
                try
                {
                    var timeStamp = reader.ReadTimeReal();
                    var typeByte = reader.ReadByte();
                    // Type 1 is FerryTrain and type 2 is OutOfScope; any other byte, including 0,
                    // is kept as RFU and reported as a warning.
                    var type = typeByte switch
                    {
                        1 => SpecificConditionType.FerryTrain,
                        2 => SpecificConditionType.OutOfScope,
                        _ => SpecificConditionType.RFU
                    };
                    if (typeByte != 1 && typeByte != 2)
                    {
                        Diagnostics?.Warn(GetType().Name, "SpecificConditionType", typeByte, $"Unknown SpecificConditionType code 0x{typeByte:X2} encountered at record {i}; treated as RFU.");
                    }
                    _records.Add(new SpecificConditionRecord(timeStamp, type));
                }
                catch (Exception)
                {
                    // A failed read stops parsing and keeps the records read so far.
                    break;
                }
            }
        }
    }

    public sealed record SpecificConditionRecord(
        DateTime EntryTimeUtc,
        SpecificConditionType ConditionType);
}
