namespace ZalroTo.CardReader.Core.Helpers;

/// <summary>
/// Helper class for BCD (Binary-Coded Decimal) operations.
/// Provides methods to convert BCD values to decimal strings, unsigned integers,
/// and byte arrays to hex strings.
/// </summary>
internal static class BCDHelper
{
    /// <summary>
    /// Converts a single BCD byte to a decimal string representation.
    /// Extracts high nibble and low nibble and concatenates them as decimal digits.
    /// Example: BCD 0x54 = "54"
    /// </summary>
    /// <param name="bcd">Single BCD byte (0x00-0x99)</param>
    /// <returns>Decimal string representation (e.g., "54")</returns>
    /// <remarks>
    /// Note: This assumes valid BCD input. Invalid BCD (0xA-0xF nibbles) will produce
    /// invalid decimal digits. Caller should validate input before calling if needed.
    /// </remarks>
    public static string BcdToString(byte bcd)
    {
        var highNibble = (uint)(bcd & 0xF0) >> 4;
        var lowNibble = bcd & 0x0F;
        return $"{highNibble}{lowNibble}";
    }

    /// <summary>
    /// Converts a BCD byte array to an unsigned integer value.
    /// Processes up to 4 bytes, accumulating the value using BCD arithmetic.
    /// For each byte the accumulated value is multiplied by 100, then the high nibble
    /// times 10 and the low nibble are added.
    /// Example: BCD bytes [0x12, 0x34] = 1234, BCD bytes [0x99, 0x98] = 9998
    /// </summary>
    /// <param name="input">Input BCD byte array (1-4 bytes, each should be 0x00-0x99)</param>
    /// <returns>Unsigned integer representation of the BCD value</returns>
    /// <exception cref="ArgumentException">
    /// Thrown if <paramref name="input"/> is null, empty, or exceeds 4 bytes
    /// </exception>
    public static uint BcdToUInt(byte[] input)
    {
        if (input == null || input.Length == 0)
            throw new ArgumentException("Input BCD array cannot be null or empty.");

        if (input.Length > 4)
            throw new ArgumentException("Input BCD array length must not exceed 4 bytes.");

        var value = 0u;

        foreach (var b in input)
        {
            var high = (b & 0xF0) >> 4; // Extract high nibble
            var low = b & 0x0F; // Extract low nibble

            value *= 100; // Shift by two decimal digits for the next byte
            value += (uint)(high * 10); // Add high nibble * 10
            value += (uint)low; // Add low nibble
        }

        return value;
    }

    /// <summary>
    /// Converts a byte array to an uppercase hex string representation with "0x" prefix.
    /// Each byte is converted to its 2-character uppercase hex equivalent, then prefixed with "0x".
    /// This method is hex-agnostic: it works for any byte array, not just BCD values.
    /// Example: [0x12, 0x34] = "0x1234", [0xAB, 0xCD] = "0xABCD"
    /// </summary>
    /// <param name="values">Byte array to convert to hex (can be any bytes, BCD or otherwise)</param>
    /// <returns>Uppercase hex string with "0x" prefix (e.g., "0x1234")</returns>
    /// <exception cref="ArgumentNullException">
    /// Thrown if <paramref name="values"/> is null
    /// </exception>
    public static string ToHexString(this byte[] values)
    {
        ArgumentNullException.ThrowIfNull(values);

        var sb = new System.Text.StringBuilder(values.Length * 2 + 2);
        sb.Append("0x");
        foreach (var b in values)
            sb.Append(b.ToString("X2"));
        return sb.ToString();
    }
}
