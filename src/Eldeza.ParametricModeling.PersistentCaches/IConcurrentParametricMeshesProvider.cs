using System.Diagnostics.CodeAnalysis;
using Eldeza.ParametricModeling.DataDefinition;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Gives the meshes of a restored parametric part.
/// </summary>
public interface IConcurrentParametricMeshesProvider
{
    /// <summary>
    /// Reads the meshes of the part's graphic.
    /// </summary>
    bool TryGetMeshes(Guid partId, [MaybeNullWhen(false)] out ParametricGraphicMeshes meshes);
}
