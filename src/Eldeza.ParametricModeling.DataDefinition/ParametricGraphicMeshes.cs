using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ParametricModeling.DataDefinition;

/// <summary>
/// The meshes a restored parametric graphic is drawn with.
/// </summary>
public sealed class ParametricGraphicMeshes
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ParametricGraphicMeshes"/> class.
    /// </summary>
    public ParametricGraphicMeshes(ConstantList<Eldeza.Mesh.Mesh> meshes)
    {
        Meshes = meshes;
    }

    /// <summary>
    /// Gets the meshes.
    /// </summary>
    public ConstantList<Eldeza.Mesh.Mesh> Meshes { get; }
}
