using System.Collections.Generic;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// The meshes projected together: each hides the others' lines behind it.
/// </summary>
public sealed class Scene
{
    public Scene(IReadOnlyList<Mesh> meshes)
    {
        Guard.ThrowIf.Argument.IsNull(meshes);

        Meshes = meshes;
    }

    public IReadOnlyList<Mesh> Meshes { get; }
}
