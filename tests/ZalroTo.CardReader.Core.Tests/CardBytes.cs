/*
 * Builds card files in code, laid out as the parsers read them: blocks of FID (2 bytes), type
 * (1 byte) and length (2 bytes, most significant first), then the data. Sample() is one card with
 * Gen1 and Gen2 blocks that several tests read.
 */
using System.Text;
using ZalroTo.CardReader.Core.Contracts;

// GlobalHints is static: cards must not be parsed in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalroTo.CardReader.Core.Tests;

internal sealed class CardBytes
{
    public static readonly DateTime Day1 = new(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
    public static readonly DateTime Day2 = Day1.AddDays(1);

    private readonly List<byte> _bytes = new();

    /// <summary>
    /// The parts are joined first so the length field covers them all: Block(0x0507, 0, Time(...),
    /// Registration(...)) carries 4 + 15 = 19 data bytes.
    /// </summary>
    public CardBytes Block(int fid, byte type, params byte[][] parts)
    {
        var data = parts.SelectMany(p => p).ToArray();
        // Header is FID high and low byte, type, then data length high and low; the 53-byte
        // licence block starts 05 21 00 00 35.
        _bytes.AddRange([.. U16(fid), type, .. U16(data.Length), .. data]);
        return this;
    }

    public byte[] ToArray() => _bytes.ToArray();

    public MemoryStream ToStream() => new(ToArray());

    /// <summary>
    /// Process runs without leaveOpen, so the stream is closed once parsed.
    /// </summary>
    public IDriverCard Read()
    {
        var manager = new DriverCardReaderManager();
        manager.Process(ToStream());
        return manager.GetDriverCard();
    }

    /// <summary>
    /// Each int is cut to its low byte, which the U16, U24 and U32 helpers rely on after shifting:
    /// B(0x1234) gives 0x34.
    /// </summary>
    public static byte[] B(params int[] values) => values.Select(v => (byte)v).ToArray();
    public static byte[] U16(int v) => B(v >> 8, v);
    /// <summary>
    /// A negative value keeps its two's-complement low 24 bits, which ReadGPS sign-extends back, so
    /// -3_060_000 returns negative.
    /// </summary>
    public static byte[] U24(int v) => B(v >> 16, v >> 8, v);
    public static byte[] U32(long v) => B((int)(v >> 24), (int)(v >> 16), (int)(v >> 8), (int)v);
    /// <summary>
    /// Four decimal digits, two per byte, high digit in the upper nibble: 1223 gives 0x12 0x23 and
    /// 17 gives 0x00 0x17.
    /// </summary>
    public static byte[] Bcd2(int n) => B(n / 1000 % 10 << 4 | n / 100 % 10, n / 10 % 10 << 4 | n % 10);
    /// <summary>
    /// Whole seconds since the Unix epoch, most significant byte first as ReadTimeReal reads them;
    /// fractions are dropped by the cast.
    /// </summary>
    public static byte[] Time(DateTime t) => U32((long)(t - DateTime.UnixEpoch).TotalSeconds);
    /// <summary>
    /// Pads with spaces on the right; a longer string is not cut and would shift every later field.
    /// </summary>
    public static byte[] Text(string s, int length) => Encoding.Latin1.GetBytes(s.PadRight(length));
    /// <summary>
    /// Code-page byte 1 makes the reader decode with code page 28591 and trim the trailing spaces.
    /// </summary>
    public static byte[] Name(string s) => [1, .. Text(s, 35)];
    /// <summary>
    /// Code-page byte 2 selects code page 28592, so letters outside Latin-1 survive the round trip.
    /// </summary>
    public static byte[] Latin2Name(string s) => [2, .. CodePagesEncodingProvider.Instance.GetEncoding(28592)!.GetBytes(s.PadRight(35))];
    public static byte[] Registration(int nation, string number) => [(byte)nation, 1, .. Text(number, 13)];
    public static byte[] Gps(int accuracy, int latitude, int longitude) => [(byte)accuracy, .. U24(latitude), .. U24(longitude)];

    /// <summary>A daily activity record; each change is (activity, minute of day), driver slot, card inserted.</summary>
    public static byte[] DailyRecord(DateTime day, int presence, params (int Activity, int Minute)[] changes)
        => [.. U16(0), .. U16(12 + 2 * changes.Length), .. Time(day), .. Bcd2(presence), .. U16(100),
            .. changes.SelectMany(c => U16(c.Activity << 11 | c.Minute))];

    /// <summary>Identification (0x0520), licence (0x0521) and last download (0x050E).</summary>
    public static CardBytes Identity() => new CardBytes()
        .Block(0x0520, 0,
            B(10), Text("DF0000123456", 14), Text("0", 1), Text("1", 1), Name("KBA"),
            Time(new DateTime(2020, 1, 2, 0, 0, 0, DateTimeKind.Utc)),
            Time(new DateTime(2020, 1, 3, 0, 0, 0, DateTimeKind.Utc)),
            Time(new DateTime(2025, 1, 2, 0, 0, 0, DateTimeKind.Utc)),
            Name("MUSTERMANN"), Latin2Name("ŁUCJA"), B(0x19, 0x80, 0x05, 0x15), Text("de", 2))
        .Block(0x0521, 0, Name("Stadt Koeln"), B(10), Text("B072RRE2I55", 16))
        .Block(0x050E, 0, Time(Day2.AddHours(8)));

    /// <summary>
    /// Identity blocks, card-level files, a Gen1 application identification with its signature,
    /// Gen1 regions, then a Gen2 application identification (0x0501 type 2, structure version
    /// 0x0100) and extras (0x0525) with the Gen2 regions they count, and a Gen2 signature.
    /// </summary>
    public static CardBytes Sample()
    {
        // 16 bytes, 12 of header and two changes; (3, 480) packs as 3 << 11 | 480 = 0x19E0, a
        // change at 08:00.
        var r1 = DailyRecord(Day1, 1, (3, 480), (0, 600));
        // 14 bytes, one change at minute 420 (07:00).
        var r2 = DailyRecord(Day2, 2, (2, 420));
        // Blocks are read in this order: the type 1 and type 3 blocks are signatures with no
        // descriptor of their own, and 0x0508 still reads as Gen1 while the type 2 0x0501 block
        // reads as Gen2. The 0x0504 block stores r2 first, so its first offset (14) points at r1
        // and its second (0) at r2.
        return Identity()
            .Block(0x0002, 0, B(1), U32(0x01020304), B(0x12, 0x23, 7, 0x42), Text("e1-0042", 8), B(5),
                Text("DE", 2), B(0x00, 0x42), B(9), U16(0xBEEF))
            .Block(0x0005, 0, B(0xDE, 0xAD, 0xBE, 0xEF, 1, 2, 3, 4))
            .Block(0x2F00, 0, B(0x61, 0x0F, 0x4F, 0x06, 0xFF, 0x54, 0x41, 0x43, 0x48, 0x4F, 0x50, 0x05), Text("TACHO", 5))
            .Block(0x2F01, 0, B(1, 2, 3, 4, 0xAB, 0xCD))
            .Block(0x0006, 0, B(0x02, 0x01, 0x00))
            .Block(0xC100, 0, new byte[128], new byte[58], B(10), Text("D", 3), B(1), U16(0x0102), B(3))
            .Block(0x0501, 0, B(1), U16(0), B(2, 1), U16(200), U16(1), B(1))
            .Block(0x0501, 1, B(0xAA, 0xBB))
            .Block(0x0502, 0,
                B(1), Time(Day1.AddHours(9)), Time(Day1.AddHours(10)), Registration(10, "K-AB 123"),
                B(2), Time(Day2.AddHours(9)), Time(Day2.AddHours(10)), Registration(9, "AB-123-CD"))
            .Block(0x0503, 0, B(0x31), Time(Day1), Time(Day1.AddHours(1)), Registration(10, "K-AB 123"))
            .Block(0x0504, 0, U16(r2.Length), U16(0), r2, r1)
            .Block(0x0505, 0, U16(0), U24(1000), U24(1250), Time(Day1.AddHours(8)), Time(Day1.AddHours(18)),
                Registration(10, "K-AB 123"), Bcd2(17))
            .Block(0x0506, 0, B(0), Time(Day1.AddHours(8)), B(0, 28, 14), U24(1000))
            .Block(0x0507, 0, Time(Day2.AddHours(7)), Registration(10, "K-AB 123"))
            .Block(0x0508, 0, B(1), Time(Day2.AddHours(12)), Text("DE", 2), Text("DC00001234567800", 16),
                Registration(10, "K-AB 123"), Time(Day1), Time(Day2))
            .Block(0x0501, 2, B(1), U16(0x0100), B(2, 1), U16(200), U16(1), U16(1), U16(2), U16(1), U16(1))
            .Block(0x0525, 2, U16(8), U16(1), U16(1), U16(1), U16(3))
            .Block(0x0522, 2, Time(Day2.AddHours(6)), B(1))
            .Block(0x0523, 2, U16(0), Time(Day1.AddHours(8)), B(0x21, 7), U32(0x01020304))
            .Block(0x0524, 2, U16(1),
                Time(Day1.AddHours(8)), Time(Day1.AddHours(8)), Gps(1, 3_000_000, 600_000), U24(1000),
                Time(Day2.AddHours(8)), Time(Day2.AddHours(8)), Gps(2, -3_060_000, 660_000), U24(1100))
            .Block(0x0526, 2, U16(0), Time(Day1.AddHours(8)), B(1))
            .Block(0x0527, 2, U16(1), Time(Day1.AddHours(8)), B(0), Time(Day2.AddHours(8)), B(1))
            .Block(0x0528, 2, U16(0), B(10, 9), Time(Day2.AddHours(11)), Time(Day2.AddHours(11)), B(5),
                B(1, 2, 3, 4, 5, 6), B(1), U32(1200))
            .Block(0x0529, 2, U16(0), B(2), Time(Day2.AddHours(10)), Time(Day2.AddHours(10)),
                Gps(3, 3_000_000, 600_000), B(1), U24(1150))
            .Block(0x0530, 2, U16(0), Time(Day2.AddHours(10)), B(1))
            .Block(0x0540, 2, U16(3), B(7, 8, 9))
            .Block(0x0505, 2, U16(0), U24(1250), U24(1300), Time(Day2.AddHours(8)), Time(Day2.AddHours(9)),
                Registration(9, "AB-123-CD"), Bcd2(18), Text("WDB9634031L123456", 17))
            .Block(0x0524, 3, B(0xCC));
    }
}
