using Eldeza.FasterKV;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.Utilities;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Stores a graphic's meshes together with the estimated heap size the store uses for memory
/// accounting.
/// </summary>
internal sealed class ParametricGraphicMeshesFasterValue : IFasterValue
{
    private ParametricGraphicMeshesFasterValue(ParametricGraphicMeshes parametricGraphicMeshes, long sizeInBytes)
    {
        ParametricGraphicMeshes = parametricGraphicMeshes;
        SizeInBytes = sizeInBytes;
    }

    /// <summary>
    ///     Gets the parametric graphic meshes.
    /// </summary>
    public ParametricGraphicMeshes ParametricGraphicMeshes { get; }

    /// <summary>
    ///     Gets the heap size.
    /// </summary>
    public long SizeInBytes { get; }

    /// <summary>
    ///     Creates the parametric graphic meshes' FASTER cache value based on the specified graphic meshes.
    /// </summary>
    /// <param name="meshes"> The graphic meshes. </param>
    /// <returns> The parametric graphic meshes' FASTER cache value. </returns>
    public static ParametricGraphicMeshesFasterValue Create(ParametricGraphicMeshes meshes)
    {
        Guard.ThrowIf.Argument.IsNull(meshes);

        // The size is computed for every value, including values created while reading from disk.
        var sizeInBytes = ParametricGraphicMeshesSizeCalculator.Compute(meshes);

        return new ParametricGraphicMeshesFasterValue(meshes, sizeInBytes);
    }
}
