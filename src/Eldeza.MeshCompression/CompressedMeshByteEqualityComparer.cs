/*
 * Treats two compressed meshes as equal when their compressed bytes match exactly, and hashes
 * those same bytes, so equal meshes always hash alike.
 */
namespace Eldeza.MeshCompression;

/// <summary>
/// Сравнивает сжатые сетки по их байтовому представлению.
/// </summary>
public sealed class CompressedMeshByteEqualityComparer : IEqualityComparer<CompressedMesh>
{
    public bool Equals(CompressedMesh? x, CompressedMesh? y)
    {
        // Also covers both arguments being null.
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        // One null argument gives false; otherwise the arrays must match in length and in every
        // byte.
        return x is not null && y is not null && x.ByteRepresentation.AsSpan().SequenceEqual(y.ByteRepresentation);
    }

    public int GetHashCode(CompressedMesh obj)
    {
        Guard.ThrowIf.Argument.IsNull(obj);

        var hash = new HashCode();
        // The whole array goes into the hash.
        hash.AddBytes(obj.ByteRepresentation);
        return hash.ToHashCode();
    }
}
