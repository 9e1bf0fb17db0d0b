using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Eldeza.CommonValueObjects
{
    /// <summary>
    /// Provides methods for converting instances of type <see cref="IfcGuid"/> to base 64 encoded global unique IDs and vice versa.
    /// </summary>
    /// <remarks>
    /// The implementation uses direct constant encoding / manipulation of characters as described in https://en.wikipedia.org/wiki/Base64  and https://base64.guru/learn/base64-encoding-example for highest performance.
    /// </remarks>
    public static class Base64GuidConverter
    {
        /// <summary>
        /// 22 chars carry 132 bits: 2 chars (12 bits) for the first byte plus 5 groups of 4 chars
        /// (24 bits each) for the remaining 15 bytes.
        /// </summary>
        private const Int32 EncodedLength = 22;
        private const Int32 GuidByteCount = 16;
        /// <summary>
        /// Decoding rejects any char at or above this code, so non-ASCII input fails instead of
        /// indexing past the table.
        /// </summary>
        private const Int32 AsciiCharCount = 128; // we assume that the given string has only ASCII chars
        private const Byte InvalidCharMarker = Byte.MaxValue;
        /// <summary>
        /// Order matters: a char's position is its 6-bit value, so '0' is 0 and '$' is 63. This is
        /// not the standard base64 alphabet.
        /// </summary>
        private const String Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

        /// <summary>
        /// Converts given <see cref="IfcGuid">Ifcguid</see> to its corresponding base 64 encoded global unique ID.
        /// </summary>
        /// <param name="guid">Guid to convert.</param>
        /// <returns>Base 64 string representation of the given guid.</returns>
        public static String ConvertFromIfcGuid(IfcGuid guid)
        {
            // Bytes are laid out most significant first so the text reads in the order the Guid
            // prints its hex digits.
            Span<Byte> bytes = stackalloc Byte[GuidByteCount];
            WriteGuidAsBigEndianBytes(guid.Value, bytes);

            Span<Char> charArray = stackalloc Char[EncodedLength];
            var charPosition = 0;

            // The first byte takes 2 chars; its 12 bits hold only 8 of data, so the leading char
            // is always '0' to '3'.
            EncodeToBase64Chars(bytes[0], 2, charArray, ref charPosition);

            // i runs 1, 4, 7, 10, 13; each step packs 3 bytes into 24 bits and emits 4 chars,
            // ending exactly at byte 15 and char 22.
            for (Int32 i = 1; i < GuidByteCount; i += 3)
                EncodeToBase64Chars((UInt32)bytes[i] << 16 | (UInt32)bytes[i + 1] << 8 | bytes[i + 2], 4, charArray, ref charPosition);

            return new String(charArray);
        }

        /// <summary>
        /// Tries to convert given base 64 encoded global unqiue ID into its corresponding <see cref="IfcGuid"/> guid.
        /// </summary>
        /// <param name="base64Guid">Base 64 string representation of a guid.</param>
        /// <param name="guid">Returns the coverted guid if conversion was successfull. Returns Guid.Empty in the case of failure.</param>
        /// <returns>True in the case of successful conversion, false otherwise.</returns>
        public static Boolean TryConvertToIfcGuid(String base64Guid, out IfcGuid guid)
        {
            Guard.ThrowIf.Argument.IsNull(base64Guid, nameof(base64Guid));

            // Set before every early return so the out value is Empty on any failure.
            guid = IfcGuid.Empty;

            // Any other length cannot hold exactly 16 bytes; the length check also keeps all later
            // indexing in range.
            if (base64Guid.Length != EncodedLength)
                return false;

            Span<Byte> bytes = stackalloc Byte[GuidByteCount];

            var position = 0;

            // decode up to 12 bit in base 64 --> 2 chars and 1 byte
            if (!TryDecodeBase64Chars(base64Guid, ref position, 2, out UInt32 b16_value) || b16_value > 255)
                return false;
            bytes[0] = (Byte)b16_value; // first byte of the guid

            // decode up to 24bit in base 64 --> 5 * 4 chars and 15 bytes
            for (Int32 i = 1; i < GuidByteCount; i += 3)
            {
                // Four chars give at most 24 bits, which always fit three bytes, so no range check
                // is needed here.
                if (!TryDecodeBase64Chars(base64Guid, ref position, 4, out UInt32 b24_value))
                    return false;

                bytes[i] = (Byte)(b24_value >> 16);     // 3 bytes, i.e. 16 bit, 8 bit and 0 bit;
                bytes[i + 1] = (Byte)(b24_value >> 8);  
                bytes[i + 2] = (Byte)b24_value;
            }

            guid = new IfcGuid(ReadGuidFromBigEndianBytes(bytes));
            return true;
        }

        /// <summary>
        /// Guid.TryWriteBytes puts the first three fields in little-endian order; bytes 0-3, 4-5
        /// and 6-7 are reversed to make them big-endian.
        /// </summary>
        private static void WriteGuidAsBigEndianBytes(Guid guid, Span<Byte> destination)
        {
            Span<Byte> guidBytes = stackalloc Byte[16];
            // The destination is exactly 16 bytes, so the write always succeeds and its result is
            // not checked.
            guid.TryWriteBytes(guidBytes);

            destination[0] = guidBytes[3];
            destination[1] = guidBytes[2];
            destination[2] = guidBytes[1];
            destination[3] = guidBytes[0];
            destination[4] = guidBytes[5];
            destination[5] = guidBytes[4];
            destination[6] = guidBytes[7];
            destination[7] = guidBytes[6];

            // Bytes 8-15 are a plain byte array in the Guid and need no reordering.
            guidBytes.Slice(8, guidBytes.Length - 8)
                     .CopyTo(destination.Slice(8, destination.Length - 8));
        }

        /// <summary>
        /// Exact inverse of WriteGuidAsBigEndianBytes; both must change together or round trips
        /// break.
        /// </summary>
        private static Guid ReadGuidFromBigEndianBytes(ReadOnlySpan<Byte> bigEndianBytes)
        {
            Span<Byte> guidBytes = stackalloc Byte[GuidByteCount];

            guidBytes[3] = bigEndianBytes[0];
            guidBytes[2] = bigEndianBytes[1];
            guidBytes[1] = bigEndianBytes[2];
            guidBytes[0] = bigEndianBytes[3];

            guidBytes[5] = bigEndianBytes[4];
            guidBytes[4] = bigEndianBytes[5];

            guidBytes[7] = bigEndianBytes[6];
            guidBytes[6] = bigEndianBytes[7];

            bigEndianBytes.Slice(8, bigEndianBytes.Length - 8)
                          .CopyTo(guidBytes.Slice(8, guidBytes.Length - 8));

            return new Guid(guidBytes);
        }

        private static void EncodeToBase64Chars(UInt32 value, Int32 charCount, Span<Char> resultChars, ref Int32 position)
        {
            // Fills from the right so the lowest 6 bits land in the last char, e.g. value 64 with
            // 2 chars gives "10".
            for (Int32 i = charCount - 1; i >= 0; i--)
            {
                resultChars[position + i] = Alphabet[(Int32)value & 0x3F]; // encode current 6 bit part of value to ASCII char
                value >>= 6;                                               // we continue with next higher 6 bits
            }

            position += charCount; // next 6 bit part (i.e. the next base 64 char) to encode
        }

        private static Boolean TryDecodeBase64Chars(String source, ref Int32 position, Int32 charCount, out UInt32 value)
        {
            value = 0;

            ReadOnlySpan<Byte> charToIndexTableSpan = CharToIndexTable.Span;

            for (Int32 i = 0; i < charCount; i++)
            {
                var c = source[position + i];
                // Codes at or above 128 fail here before indexing the 128-entry table.
                if (c >= charToIndexTableSpan.Length
                    || charToIndexTableSpan[c] == InvalidCharMarker)
                    return false;

                // Each char shifts the earlier ones up 6 bits, so the first char read is the most
                // significant.
                value = (value << 6) | charToIndexTableSpan[c]; // concatenate the 6 bit parts to get back original 8 bit parts
            }

            position += charCount; // prepare next 6 bit part (i.e. ASCII char) be decoded
            return true;
        }

        /// <summary>
        /// Built once at type initialization and shared read-only by all decoding calls.
        /// </summary>
        private static readonly ReadOnlyMemory<Byte> CharToIndexTable = BuildCharToIndexTable();

        private static ReadOnlyMemory<Byte> BuildCharToIndexTable()
        {
            // Every slot starts as the invalid marker; only the 64 alphabet chars get overwritten
            // with their index.
            var table = new Byte[AsciiCharCount];

            for (Int32 i = 0; i < table.Length; i++)
                table[i] = InvalidCharMarker;

            // A Byte counter suffices because the alphabet has 64 chars, well below 255.
            for (Byte i = 0; i < Alphabet.Length; i++)
                table[Alphabet[i]] = i;

            return table;
        }
    }
}
