/*
 * Builds a block table record name from a prefix followed by the lowercase hex SHA-512 of a
 * parametric graphic's data and its variables. The hashed bytes are the graphic data followed by
 * each key and value in UTF-8, with variables sorted by key so that dictionary enumeration order
 * does not change the name. The 64-byte hash becomes 128 hex characters. Temporary buffers come
 * from the shared array pool and are cleared before they are returned.
 */
using System.Buffers;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadViewDocuments;

internal static class ParametricGraphicBlockTableRecordNameGenerator
{
    private const int CharsInByte = 2;
    private const int HashSizeInBytes = 512 / 8;
    /// <summary>
    /// 128 characters: two hex digits for each of the 64 hash bytes.
    /// </summary>
    private const int BlockTableRecordNameWithoutPrefixLength = HashSizeInBytes * CharsInByte;

    [Localizable(false)]
    public static string GenerateBlockTableRecordName(
        IParametricGraphic parametricGraphic,
        IReadOnlyDictionary<string, string> variables,
        string prefix
    )
    {
        Guard.ThrowIf.Argument.IsNull(prefix);
        Guard.ThrowIf.Argument.IsNull(variables);
        Guard.ThrowIf.Argument.IsNull(parametricGraphic);
        // Rent may return a longer array, so both here and in the string callback only the first
        // 64 bytes are used.
        byte[] hashSource = ArrayPool<byte>.Shared.Rent(HashSizeInBytes);
        try
        {
            var hashSourceSpan = hashSource.AsSpan(0, HashSizeInBytes);
            var succeeded = TryComputeHash512(parametricGraphic.Data, variables, hashSourceSpan);
            Guard.ThrowIf.Postcondition.Failed(succeeded, "Hash computation failed");

            // The buffer and prefix are passed as state, so the lambda captures nothing. For
            // example, the prefix "P" gives a length of 1 + 128 = 129.
            return string.Create(
                prefix.Length + BlockTableRecordNameWithoutPrefixLength,
                (hashSource, prefix),
                (span, state) =>
                {
                    var (source, prefixLocal) = state;
                    var lhs = source.AsSpan(0, HashSizeInBytes);
                    var rangeStr = prefixLocal.AsSpan();
                    rangeStr.CopyTo(span);
                    span = span[rangeStr.Length..];
                    foreach (var b in lhs)
                    {
                        // "x2" writes each byte as two lowercase hex digits; for example, 10
                        // becomes "0a".
                        b.TryFormat(span, out var charsWritten, "x2");
                        span = span[charsWritten..];
                    }

                    Guard.ThrowIf.Postcondition.Failed(span.IsEmpty, "Span is not empty");
                }
            );
        }
        finally
        {
            // Clears the whole rented array, not just the 64-byte slice, before handing it back to
            // the pool.
            hashSource.AsSpan().Clear();
            ArrayPool<byte>.Shared.Return(hashSource);
        }
    }

    private static bool TryComputeHash512(
        ReadOnlySpan<byte> graphicData,
        IReadOnlyDictionary<string, string> variables,
        Span<byte> destination)
    {
        Guard.ThrowIf.Precondition.Failed(destination.Length == HashSizeInBytes, "Invalid destination length");
        var size = graphicData.Length;

        // This first pass counts the exact UTF-8 length so the buffer can be sliced to fit. For
        // example, 3 graphic bytes plus key "w" and value "10" give 6.
        foreach (var (key, value) in variables)
        {
            size += Encoding.UTF8.GetByteCount(key);
            size += Encoding.UTF8.GetByteCount(value);
        }

        // The rented array may be longer than size; the source slice below is exactly size bytes,
        // and only that slice is hashed.
        var sourceObj = ArrayPool<byte>.Shared.Rent(size);

        var source = sourceObj.AsSpan(0, size);
        try
        {
            EncodeToBytes(graphicData, variables, source);
            // A false result is passed back to the caller, which turns it into a postcondition
            // failure.
            return SHA512.TryHashData(source, destination, out _);
        }
        finally
        {
            source.Clear();
            ArrayPool<byte>.Shared.Return(sourceObj);
        }
    }

    private static void EncodeToBytes(
        ReadOnlySpan<byte> graphicData,
        IReadOnlyDictionary<string, string> variables,
        Span<byte> destination)
    {
        graphicData.CopyTo(destination);
        destination = destination[graphicData.Length..];
        // Sorting uses the default string comparer, so equal variable sets always produce the same
        // bytes regardless of dictionary order.
        foreach (var (key, value) in variables.OrderBy(k => k.Key))
        {
            var bytesWritten = Encoding.UTF8.GetBytes(key, destination);
            destination = destination[bytesWritten..];

            bytesWritten = Encoding.UTF8.GetBytes(value, destination);
            destination = destination[bytesWritten..];
        }

        // The byte counts in TryComputeHash512 come from the same strings, so the writes fill the
        // slice exactly. Any leftover bytes fail this check.
        Guard.ThrowIf.Postcondition.Failed(destination.IsEmpty, "Destination is not empty");
    }
}
