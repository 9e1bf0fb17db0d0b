using Eldeza.ParametricModeling.DataDefinition;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Keeps the meshes of restored parametric parts.
/// </summary>
public interface IConcurrentParametricMeshCache : IConcurrentParametricMeshesProvider
{
    /// <summary>
    /// Stores the meshes of the part's graphic.
    /// </summary>
    void SetMeshes(Guid partId, ParametricGraphicMeshes meshes);
}
