/*
 * Parses a raw byte array of five-byte specific condition records without a stream reader. Each
 * record is four big-endian bytes of Unix seconds followed by one type byte.
 */
using System;
using System.Collections.Generic;
using ZalroTo.CardReader.Core.Common.Enums;
using ZalroTo.CardReader.Core.Helpers;

namespace ZalroTo.CardReader.Core.Regions
{
    public class SpecificConditionsFile
    {
        public static SpecificConditionsFile Parse(byte[] data, int capacity)
        {
            var records = new List<SpecificConditionRecord>();
            int offset = 0;
            // Clamp capacity to a safe range to avoid excessive iteration
            capacity = Math.Clamp(capacity, 0, 100_000);
            for (int i = 0; i < capacity; i++)
            {
                // Stops before a partial record, and a null array counts as length 0. For example,
                // with 12 bytes and capacity 5, only two records are read.
                if (offset + 5 > (data?.Length ?? 0)) break;
                uint ts = ((uint)(data![offset + 0]) << 24) | ((uint)(data![offset + 1]) << 16) | ((uint)(data![offset + 2]) << 8) | data![offset + 3];
                DateTime timeStampUtc = DateTimeOffset.FromUnixTimeSeconds(ts).UtcDateTime;
                byte typeByte = data![offset + 4];
                // Unlike SpecificConditions, unknown type bytes become RFU with no warning,
                // because this class has no diagnostics sink.
                var type = typeByte switch
                {
                    1 => SpecificConditionType.FerryTrain,
                    2 => SpecificConditionType.OutOfScope,
                    _ => SpecificConditionType.RFU
                };
                records.Add(new SpecificConditionRecord(timeStampUtc, type));
                offset += 5;
            }
            return new SpecificConditionsFile { Records = records };
        }

        public IReadOnlyList<SpecificConditionRecord> Records { get; init; } = Array.Empty<SpecificConditionRecord>();
    }
}
