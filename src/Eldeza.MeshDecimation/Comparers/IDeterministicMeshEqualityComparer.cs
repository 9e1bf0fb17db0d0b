using System.Collections.Generic;

namespace Eldeza.MeshDecimation.Comparers;

/// <summary>
/// Compares meshes by their content, with a hash code that does not change between runs,
/// so it can name stored files and key caches.
/// </summary>
public interface IDeterministicMeshEqualityComparer : IEqualityComparer<Eldeza.Mesh.Mesh>
{
}
