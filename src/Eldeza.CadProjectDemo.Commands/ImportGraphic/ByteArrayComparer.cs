/*
 * Compares byte arrays by their contents rather than by reference, so two arrays holding the same
 * bytes count as one key in hashed collections. Callers share the single Instance.
 */
using System.Linq;

namespace Eldeza.CadProjectDemo.Commands.ImportGraphic;

/// <summary>
/// Сравнитель массива байт.
/// </summary>
internal sealed class ByteArrayComparer : IEqualityComparer<byte[]>
{
    /// <summary>
    /// Сравнитель массива байт.
    /// </summary>
    internal static readonly ByteArrayComparer Instance = new();

    /// <inheritdoc />
    public bool Equals(byte[]? left, byte[]? right)
    {
        // Two nulls are equal and a single null is not; two non-null arrays match only when their
        // lengths and every byte agree, so {1,2} equals {1,2} but not {1,2,0}.
        if (left is null && right is null)
        {
            return true;
        }

        if (left is null || right is null)
        {
            return false;
        }

        return left.SequenceEqual(right);
    }

    /// <inheritdoc />
    public int GetHashCode(byte[] bytes)
    {
        // Unlike Equals, a null array throws here; equal contents feed the same bytes into
        // HashCode, which keeps the hashes consistent with Equals.
        Guard.ThrowIf.Argument.IsNull(bytes);

        var hashCode = new HashCode();
        hashCode.AddBytes(bytes);

        return hashCode.ToHashCode();
    }
}
