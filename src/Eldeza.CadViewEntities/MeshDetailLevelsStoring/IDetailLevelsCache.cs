/*
 * Cache of simplified mesh detail levels keyed by a mesh together with its cutting parameters:
 * TryGet returns an existing set through an out parameter, and Build produces a set for the same
 * pair of inputs.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Mesh;

namespace Eldeza.CadViewEntities.MeshDetailLevelsStoring;

public interface IDetailLevelsCache
{
    bool TryGet(
        Eldeza.Mesh.Mesh mesh,
        MeshCuttingParameters meshCuttingParameters,
        [MaybeNullWhen(false)] out SetOfCutDetailLevels setOfCutDetailLevels);

    /// <summary>
    /// Builds <see cref="SetOfCutDetailLevels"/> for the given parameters.
    /// </summary>
    void Build(
        Eldeza.Mesh.Mesh mesh,
        MeshCuttingParameters meshCuttingParameters);
}
