using System.Collections.Generic;
using System.IO;

namespace ZalroTo.CardReader.Core.Helpers;

/// <summary>
/// TLV (Tag-Length-Value) reader for tachograph card data.
///
/// <para>
/// Each block starts with a one-byte tag, followed by a length. A length byte below 0x80
/// is the length itself (short form):
/// </para>
/// <code>
/// [Tag: 1 byte][Length: 1 byte | inline]
/// </code>
/// <para>
/// A length byte with the high bit set is a BER-TLV extended marker; its low 7 bits give
/// the number (1 to 4) of following length bytes:
/// </para>
/// <code>
/// 82 01 D2 → length = 0x01D2  = 466 bytes  (2-byte form)
/// 83 01 24 60 → length = 0x012460 = 74848 bytes (3-byte form)
/// </code>
/// </summary>
public sealed class TlvReader
{
    private readonly byte[] _data;

    public TlvReader(byte[] data)
    {
        _data = data ?? System.Array.Empty<byte>();
    }

    public IEnumerable<(byte Tag, byte[] Value)> EnumerateTopLevel()
    {
        int i = 0;
        while (i < _data.Length)
        {
            byte tag = _data[i++];   // Tag:    1 byte
            if (i >= _data.Length) yield break;


            int firstLen = _data[i++];
            long length;


            if ((firstLen & 0x80) == 0)
            {
                length = firstLen;
            }
            else
            {
                int lenBytes = firstLen & 0x7F;

                if (lenBytes == 0 || lenBytes > 4)
                    throw new InvalidDataException("Unsupported TLV length-of-length");

                if (i + lenBytes > _data.Length)
                    throw new InvalidDataException("Unexpected end of TLV length bytes");

                length = 0;
                for (int k = 0; k < lenBytes; k++)
                    length = (length << 8) | _data[i++];
            }


            if (length < 0 || i + length > _data.Length)
                throw new InvalidDataException("TLV length extends beyond data buffer");

            var value = new byte[length];
            System.Array.Copy(_data, i, value, 0, length);
            i += (int)length;

            yield return (tag, value);
        }
    }

    public byte[]? GetFirstInnerValue(byte[] containerValue, byte innerTag)
    {
        if (containerValue == null) return null;
        var inner = new TlvReader(containerValue);

        foreach (var (Tag, Value) in inner.EnumerateTopLevel())
            if (Tag == innerTag) return Value;

        return null;
    }
}
