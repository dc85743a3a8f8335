/*
 * The reader every region parses from. Card values are stored most significant byte first, while
 * the older SubRegions parsers read little-endian fields. A read past the end of the stream throws
 * EndOfStreamException, which the regions catch to stop at a truncated region.
 */
using System.Text;
using ZalroTo.CardReader.Core.Helpers;
using ZalroTo.CardReader.Core.Regions;

namespace ZalroTo.CardReader.Core;

public class CustomBinaryReader : BinaryReader
{
    public CustomBinaryReader(Stream stream, bool leaveOpen)
        : base(stream, Encoding.Latin1, leaveOpen)
    {
    }

    public ushort ReadUInt16MsbFirst() => (ushort)ReadMsbFirst(2);

    public uint ReadUInt24MsbFirst() => ReadMsbFirst(3);

    public uint ReadUInt32MsbFirst() => ReadMsbFirst(4);

    public ushort ReadUInt16LE() => (ushort)ReadLE(2);

    public uint ReadUInt24LE() => ReadLE(3);

    public uint ReadUInt32LE() => ReadLE(4);

    /// <summary>TimeReal: seconds since 1970-01-01 00:00 UTC, most significant byte first.</summary>
    public DateTime ReadTimeReal() => DateTime.UnixEpoch.AddSeconds(ReadUInt32MsbFirst());

    /// <summary>Datef: four BCD bytes yyyy mm dd, so 19 80 05 15 is 1980-05-15.</summary>
    public DateTime ReadDatef()
    {
        var year = (int)ReadBCDString(2);
        var month = (int)ReadBCDString(1);
        var day = (int)ReadBCDString(1);
        return new DateTime(year, month, day);
    }

    /// <summary>Reads <paramref name="length"/> BCD bytes as one number.</summary>
    public uint ReadBCDString(int length) => BCDHelper.BcdToUInt(ReadExactly(length));

    /// <summary>Reads <paramref name="length"/> bytes as text, padding included.</summary>
    public string ReadString(int length) => Encoding.Latin1.GetString(ReadExactly(length));

    /// <summary>A code-page byte followed by a 35-byte name.</summary>
    public string ReadNameString() => ReadCodePageString(35);

    /// <summary>A code-page byte followed by a 13-byte string.</summary>
    public string ReadInternationalString() => ReadCodePageString(13);

    /// <summary>An accuracy byte, then latitude and longitude as three signed bytes each.</summary>
    public GPSCoordinate ReadGPS()
    {
        var accuracy = ReadByte();
        // Shifting the 24 bits to the top and back extends the sign, so south and west are negative.
        var latitude = (int)(ReadUInt24MsbFirst() << 8) >> 8;
        var longitude = (int)(ReadUInt24MsbFirst() << 8) >> 8;
        return new GPSCoordinate(accuracy, latitude, longitude);
    }

    // The code-page byte names the ISO/IEC 8859 part, which is Windows code page 28590 + part.
    private string ReadCodePageString(int length)
    {
        var codePage = ReadByte();
        var bytes = ReadExactly(length);
        var encoding = CodePagesEncodingProvider.Instance.GetEncoding(28590 + codePage) ?? Encoding.Latin1;
        return encoding.GetString(bytes).TrimEnd(' ', '\0');
    }

    private byte[] ReadExactly(int length)
    {
        var bytes = ReadBytes(length);
        if (bytes.Length < length)
            throw new EndOfStreamException($"Expected {length} bytes, {bytes.Length} left.");
        return bytes;
    }

    private uint ReadMsbFirst(int length)
    {
        uint value = 0;
        foreach (var b in ReadExactly(length))
            value = (value << 8) | b;
        return value;
    }

    private uint ReadLE(int length)
    {
        uint value = 0;
        var bytes = ReadExactly(length);
        for (var i = length - 1; i >= 0; i--)
            value = (value << 8) | bytes[i];
        return value;
    }
}
