using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Provides a factory for creating independent instances of triangulated mesh to plane projectors, ensuring that each
/// instance is unique to its creation context.
/// </summary>
/// <remarks>Use this factory when you need to create multiple triangulated mesh to plane projectors, each with its
/// own isolated resources. This approach is useful in scenarios where concurrent processing is required or
/// when you want to avoid shared state between projectors.</remarks>
#pragma warning disable CA1062
#pragma warning disable CA1822
#pragma warning disable CA1510
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentTriangulatedMeshToPlaneProjectorFactory : IConcurrentTriangulatedMeshToPlaneProjectorFactory
{
    #region IConcurrentTriangulatedMeshToPlaneProjectorFactory Impl

    /// <summary>
    /// Creates a new instance of a three-dimensional mesh to plane projector.
    /// </summary>
    /// <remarks>Call this method to obtain a new <see cref="ITriangulatedMeshToPlaneProjector"/> instance for
    /// projecting three-dimensional meshes onto a plane. Each call returns a new, independent instance.</remarks>
    /// <returns>An <see cref="ITriangulatedMeshToPlaneProjector"/> instance that allows projection of a 3D mesh onto a two-dimensional plane.
    /// </returns>
    public ITriangulatedMeshToPlaneProjector Create()
        => new TriangulatedMeshToPlaneProjector
        (
            new ProjectedMeshBoundaryEdgesCalculator(),
            new BoundaryEdgesToPolylinesChainer(),
            new OuterPolylinesFilter()
        );

    #endregion
}
