/*
 * Converts between an IfcGuid and a 22-character text form written with a 64-symbol alphabet, in
 * both directions. Encoding first rewrites the Guid's bytes so the first three fields read most
 * significant byte first. It then emits the first byte as 2 characters and each following run of 3
 * bytes as 4 characters: 1 + 5×3 = 16 bytes become 2 + 5×4 = 22 characters. Decoding reverses
 * these steps through a static table that maps each ASCII character to its alphabet index. It
 * returns false for a wrong length, for a character outside the alphabet, or for a first value
 * above 255.
 */
namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Converts an rfc4122 guid to its equivalent in base64 format (IFC serialized guid)
/// </summary>
internal static class Base64IfcGuidConverter
{
    /// <summary>
    /// 2 characters for the leading byte plus 5 groups of 4 characters gives 22.
    /// </summary>
    private const int EncodedLength = 22;
    private const int GuidByteCount = 16;
    private const int AsciiCharCount = 128;
    private const byte InvalidCharMarker = 255;
    private const string Alphabet = "0123456789" +
                                    "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
                                    "abcdefghijklmnopqrstuvwxyz" +
                                    "_$";

    /// <summary>
    /// Built once, when the type is initialized, and shared read-only by every decode call.
    /// </summary>
    private static readonly ReadOnlyMemory<byte> CharToIndexTable = BuildCharToIndexTable();

    public static string ConvertFromIfcGuid(IfcGuid guid)
    {
        Span<byte> bigEndianBytes = stackalloc byte[GuidByteCount];
        WriteGuidAsBigEndianBytes(guid.Value, bigEndianBytes);

        Span<char> resultChars = stackalloc char[EncodedLength];

        // The first value is 2 bits long, the rest are 6 bits long
        var position = 0;
        // Two 6-bit characters hold 12 bits, so a single byte fits. For example, 255 encodes as
        // '3' (255 >> 6) followed by '$' (255 & 63).
        EncodeToBase64Chars(bigEndianBytes[0], 2, resultChars, ref position);

        // Visits source indices 1, 4, 7, 10 and 13, packing three bytes into 24 bits that become
        // four characters.
        for (var sourceIndex = 1; sourceIndex < GuidByteCount; sourceIndex += 3)
        {
            EncodeToBase64Chars(
                ((uint)bigEndianBytes[sourceIndex] << 16) | ((uint)bigEndianBytes[sourceIndex + 1] << 8) |
                    bigEndianBytes[sourceIndex + 2],
                4,
                resultChars,
                ref position);
        }

        return new string(resultChars);
    }

    public static bool TryConvertToIfcGuid(string base64Guid, out IfcGuid guid)
    {
        Guard.ThrowIf.Argument.IsNull(base64Guid);

        guid = IfcGuid.Empty;

        // Together with the fixed 2 + 5×4 consumption, this check keeps every index read in
        // TryDecodeBase64Chars inside the string.
        if (base64Guid.Length != EncodedLength)
        {
            return false;
        }

        Span<byte> bigEndianBytes = stackalloc byte[GuidByteCount];

        var position = 0;

        // The first value is 2 bits long, the rest are 6 bits long
        if (!TryDecodeBase64Chars(base64Guid, ref position, 2, out var val) ||
            val > byte.MaxValue)
        {
            return false;
        }

        // Two characters can decode to as much as 4095, but the check above rejects anything over
        // 255, so this cast loses nothing.
        bigEndianBytes[0] = (byte)val;

        for (var bigEndianIndex = 1; bigEndianIndex < GuidByteCount; bigEndianIndex += 3)
        {
            if (!TryDecodeBase64Chars(base64Guid, ref position, 4, out val))
            {
                return false;
            }

            // The 24 decoded bits are split back into three bytes, from the highest bits to the
            // lowest.
            bigEndianBytes[bigEndianIndex] = (byte)(val >> 16);
            bigEndianBytes[bigEndianIndex + 1] = (byte)(val >> 8);
            bigEndianBytes[bigEndianIndex + 2] = (byte)val;
        }

        guid = new IfcGuid(ReadGuidFromBigEndianBytes(bigEndianBytes));
        return true;
    }

    private static void WriteGuidAsBigEndianBytes(Guid guid, Span<byte> destination)
    {
        Span<byte> originalBytes = stackalloc byte[GuidByteCount];
        // TryWriteBytes stores the first 4-byte, 2-byte and 2-byte fields byte-reversed; the swaps
        // below undo that.
        guid.TryWriteBytes(originalBytes);

        // The most significant part of the guid is stored reversed on little-endian platform
        destination[0] = originalBytes[3];
        destination[1] = originalBytes[2];
        destination[2] = originalBytes[1];
        destination[3] = originalBytes[0];

        destination[4] = originalBytes[5];
        destination[5] = originalBytes[4];

        destination[6] = originalBytes[7];
        destination[7] = originalBytes[6];

        // The last 8 bytes are already in display order, so they are copied as they are.
        originalBytes.Slice(8, originalBytes.Length - 8)
            .CopyTo(destination.Slice(8, destination.Length - 8));
    }

    private static Guid ReadGuidFromBigEndianBytes(ReadOnlySpan<byte> bigEndianBytes)
    {
        Span<byte> littleEndianBytes = stackalloc byte[GuidByteCount];

        // The most significant part of the guid is stored reversed on little-endian platform
        littleEndianBytes[3] = bigEndianBytes[0];
        littleEndianBytes[2] = bigEndianBytes[1];
        littleEndianBytes[1] = bigEndianBytes[2];
        littleEndianBytes[0] = bigEndianBytes[3];

        littleEndianBytes[5] = bigEndianBytes[4];
        littleEndianBytes[4] = bigEndianBytes[5];

        littleEndianBytes[7] = bigEndianBytes[6];
        littleEndianBytes[6] = bigEndianBytes[7];

        bigEndianBytes.Slice(8, bigEndianBytes.Length - 8)
            .CopyTo(littleEndianBytes.Slice(8, littleEndianBytes.Length - 8));

        // The Guid span constructor expects the same layout that TryWriteBytes produces, which
        // makes this the exact inverse of WriteGuidAsBigEndianBytes.
        return new Guid(littleEndianBytes);
    }

    private static void EncodeToBase64Chars(uint value, int charCount, Span<char> resultChars, ref int position)
    {
        // Fills characters from right to left, so the low 6 bits land in the last character of the
        // group.
        for (var index = charCount - 1; index >= 0; index--)
        {
            resultChars[position + index] = Alphabet[(int)value & 0b111111];
            value >>= 6;
        }

        position += charCount;
    }

    private static bool TryDecodeBase64Chars(string source, ref int position, int charCount, out uint value)
    {
        value = 0;

        ReadOnlySpan<byte> charToIndexTable = CharToIndexTable.Span;

        for (var index = 0; index < charCount; index++)
        {
            // position + index stays below 22 because the caller has already checked the length.
            var symbol = source[position + index];

            // If symbol is non-ASCII or non-alphabetical
            if (symbol >= charToIndexTable.Length || charToIndexTable[symbol] == InvalidCharMarker)
            {
                return false;
            }

            // The first character becomes the most significant 6 bits, which mirrors the order in
            // EncodeToBase64Chars.
            value = (value << 6) | charToIndexTable[symbol];
        }

        position += charCount;
        return true;
    }

    private static ReadOnlyMemory<byte> BuildCharToIndexTable()
    {
        // 128 entries cover only ASCII. Other characters are rejected by the length test in
        // TryDecodeBase64Chars before any lookup happens.
        byte[] table = new byte[AsciiCharCount];

        for (var index = 0; index < table.Length; index++)
        {
            table[index] = InvalidCharMarker;
        }

        for (byte index = 0; index < Alphabet.Length; index++)
        {
            // A byte index is enough because the alphabet has 64 symbols.
            table[Alphabet[index]] = index;
        }

        return table;
    }
}
