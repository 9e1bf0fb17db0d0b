/*
 * Compares meshes by requiring identical face index lists and vertex lists that match position by
 * position, in order, within a distance tolerance checked by FuzzyPosition3DEqualityComparer.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

public sealed class FuzzyMeshComparer : IEqualityComparer<Mesh>
{
    private readonly FuzzyPosition3DEqualityComparer _fuzzyPosition3DEqualityComparer;

    public FuzzyMeshComparer(Distance epsilon)
    {
        _fuzzyPosition3DEqualityComparer = new FuzzyPosition3DEqualityComparer(epsilon);
    }

    public bool Equals(Mesh? left, Mesh? right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left is null)
        {
            return false;
        }
        
        if (right is null)
        {
            return false;
        }

        if (ReferenceEquals(left.Vertices, right.Vertices) && ReferenceEquals(left.Faces, right.Faces))
        {
            return true;
        }

        // Faces must match exactly and in order, and vertices are matched pairwise by index within
        // epsilon, so a mesh whose vertex list is reordered compares unequal.
        return 
            left.Faces.SequenceEqual(right.Faces) && 
            left.Vertices.SequenceEqual(right.Vertices, _fuzzyPosition3DEqualityComparer);
    }

    public int GetHashCode(Mesh mesh)
    {
        mesh.ThrowIf().Argument.IsNull();

        // Hashes only the faces, which Equals requires to be identical; faces [0, 1, 2] give
        // (0·397 + 1)·397 + 2 = 399.
        return mesh.Faces.Aggregate(0, (int hashCode, int faceIndex) => hashCode * 397 + faceIndex);
    }
}
