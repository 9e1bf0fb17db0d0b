using Eldeza.FasterKV;
using Eldeza.ParametricModeling.DataDefinition;
using Prisarix.Utilities;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Stores a graphic's properties together with the estimated heap size the store uses for memory
/// accounting.
/// </summary>
internal sealed class ParametricGraphicPropertiesFasterValue : IFasterValue
{
    private ParametricGraphicPropertiesFasterValue(ParametricGraphicProperties properties, long sizeInBytes)
    {
        Properties = properties;
        SizeInBytes = sizeInBytes;
    }

    /// <summary>
    ///     Gets the parametric graphic properties.
    /// </summary>
    public ParametricGraphicProperties Properties { get; }

    /// <summary>
    ///     Gets the heap size.
    /// </summary>
    public long SizeInBytes { get; }

    /// <summary>
    ///     Creates the parametric graphic properties' FASTER cache value based on the specified graphic properties.
    /// </summary>
    /// <param name="properties"> The graphic properties. </param>
    /// <returns> The parametric graphic properties' FASTER cache value. </returns>
    public static ParametricGraphicPropertiesFasterValue Create(ParametricGraphicProperties properties)
    {
        Guard.ThrowIf.Argument.IsNull(properties);

        // The size is computed on each creation, including values read back from disk.
        var sizeInBytes = ParametricGraphicPropertiesSizeCalculator.Compute(properties);

        return new ParametricGraphicPropertiesFasterValue(properties, sizeInBytes);
    }
}
