using System.Buffers;
using System.Text;
using FASTER.core;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;

namespace Eldeza.ParametricModeling;

internal sealed class ParametricGraphicKeyEqualityComparer : IFasterEqualityComparer<ParametricGraphicKey>
{
    private const ulong FnvPrime = 1099511628211UL;
    private const ulong FnvOffsetBasis = 14695981039346656037UL;

    /// <summary>
    /// Names and values are concatenated with no separator, so ("ab","c") and ("a","bc") hash the
    /// same; Equals still tells them apart, so this only costs collisions.
    /// </summary>
    public long GetHashCode64(ref ParametricGraphicKey parametricGraphicKey)
    {
        Guard.ThrowIf.Argument.IsNull(parametricGraphicKey);

        var bufferSize = parametricGraphicKey.Bytes.Length;

        foreach (var variable in parametricGraphicKey.Variables)
        {
            bufferSize += Encoding.UTF8.GetByteCount(variable.Name);
            bufferSize += Encoding.UTF8.GetByteCount(variable.Value);
        }

        // A rented array can be longer than requested, so only the first bufferSize bytes are
        // hashed; the rest may hold stale data.
        using var rentedArrayHandler = ArrayPool<byte>.Shared.GetHandler(bufferSize, out var buffer);
        var bufferStart = 0;

        // The graphic bytes come first and the variables follow in their sorted order, so equal
        // keys always produce the same byte sequence.
        Buffer.BlockCopy(
            parametricGraphicKey.Bytes,
            0,
            buffer,
            0,
            parametricGraphicKey.Bytes.Length);

        bufferStart += parametricGraphicKey.Bytes.Length;
        foreach (var variable in parametricGraphicKey.Variables)
        {
            bufferStart += Encoding.UTF8.GetBytes(variable.Name, 0, variable.Name.Length, buffer, bufferStart);
            bufferStart += Encoding.UTF8.GetBytes(variable.Value, 0, variable.Value.Length, buffer, bufferStart);
        }

        // With no bytes and no variables the span is empty and the result is the offset basis
        // reinterpreted as a signed long.
        return ComputeFnv1AHash64(buffer.AsSpan(0, bufferSize));
    }

    /// <summary>
    /// Computes the hash code for a read-only span of bytes using FNV-1a hash algorithm.
    /// </summary>
    /// <param name="data">The read-only span of bytes for which to compute the hash.</param>
    /// <returns>A 64-bit hash value computed from the input data.</returns>
    /// <remarks>
    /// The FNV-1a hash function is defined as follows:
    /// hash = FNVoffsetBasis
    /// for each byte in data do
    ///     hash = hash XOR byte
    ///     hash = hash * FNVprime
    /// end for
    /// </remarks>
    private static long ComputeFnv1AHash64(ReadOnlySpan<byte> data)
    {
        var hash = FnvOffsetBasis;
        foreach (var currentByte in data)
        {
            hash ^= currentByte;
            hash *= FnvPrime;
        }

        // The unchecked cast keeps all 64 bits; a value above long.MaxValue simply comes out
        // negative.
        return (long)hash;
    }

    public bool Equals(ref ParametricGraphicKey left, ref ParametricGraphicKey right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        // The cheapest mismatch is checked first; comparing by position below is only valid
        // because both variable lists were sorted on construction.
        if (!left.Bytes.AsSpan().SequenceEqual(right.Bytes))
        {
            return false;
        }

        if (left.Variables.Count != right.Variables.Count)
        {
            return false;
        }

        for (var i = 0; i < right.Variables.Count; i++)
        {
            var rightKeyValue = right.Variables[i];
            var leftValue = left.Variables[i];

            if (!rightKeyValue.Name.Equals(leftValue.Name, StringComparison.Ordinal))
            {
                return false;
            }

            if (!rightKeyValue.Value.Equals(leftValue.Value, StringComparison.Ordinal))
            {
                return false;
            }
        }

        return true;
    }
}
