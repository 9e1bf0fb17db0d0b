/*
 * Compares meshes by content, face entries first and then vertex positions. Hashes are built from
 * vertex coordinates in meters and face entries through DeterministicHashCode.Combine.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.MeshDecimation.Comparers;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DeterministicMeshEqualityComparer : IDeterministicMeshEqualityComparer
{
    public bool Equals(Eldeza.Mesh.Mesh? left, Eldeza.Mesh.Mesh? right)
    {
        // The same reference, including both being null, counts as equal without looking at the
        // contents.
        if(ReferenceEquals(left, right))
        {
            return true;
        }

        if(left is null || right is null)
        {
            return false;
        }

        // Meshes that share both lists are equal without walking them; sharing only one list still
        // falls through to the element comparison.
        if(ReferenceEquals(left.Vertices, right.Vertices) &&
            ReferenceEquals(left.Faces, right.Faces))
        {
            return true;
        }

        return left.Faces.SequenceEqual(right.Faces) &&
            left.Vertices.SequenceEqual(right.Vertices);
    }

    public int GetHashCode([DisallowNull] Eldeza.Mesh.Mesh mesh)
    {
        Guard.ThrowIf.Argument.IsNull(mesh);

        // The vertex count seeds the hash and is mixed in again after the coordinates, before the
        // face entries.
        int hashCode = mesh.Vertices.Count.GetHashCode();
        for(int i = 0; i < mesh.Vertices.Count; i++)
        {
            var position = mesh.Vertices[i];

            // Coordinates are hashed as double values in meters in X, Y, Z order per vertex, so
            // reordering vertices changes the hash.
            hashCode = DeterministicHashCode.Combine(hashCode, ToValue(position.X));
            hashCode = DeterministicHashCode.Combine(hashCode, ToValue(position.Y));
            hashCode = DeterministicHashCode.Combine(hashCode, ToValue(position.Z));
        }

        hashCode = DeterministicHashCode.Combine(hashCode, mesh.Vertices.Count);
        for(int i = 0; i < mesh.Faces.Count; i++)
        {
            int face = mesh.Faces[i];

            hashCode = DeterministicHashCode.Combine(hashCode, face);
        }

        return hashCode;
    }

    private static double ToValue(Meter meter) => ValueObjectsAccess.Meter.ValueInMeter(meter);
}
