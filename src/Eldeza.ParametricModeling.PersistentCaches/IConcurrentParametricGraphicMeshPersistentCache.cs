using System.Diagnostics.CodeAnalysis;
using Eldeza.ParametricModeling.DataDefinition;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// The meshes of parametric graphics, kept on disk in the project's directory.
/// </summary>
internal interface IConcurrentParametricGraphicMeshPersistentCache
{
    /// <summary>
    /// Reads the meshes stored for the graphic.
    /// </summary>
    bool TryGetMeshes(ParametricGraphic parametricGraphic, [MaybeNullWhen(false)] out ParametricGraphicMeshes parametricGraphicMeshes);

    /// <summary>
    /// Stores the meshes of the graphic, replacing any stored before.
    /// </summary>
    void SetMeshes(ParametricGraphic parametricGraphic, ParametricGraphicMeshes parametricGraphicMeshes);
}
