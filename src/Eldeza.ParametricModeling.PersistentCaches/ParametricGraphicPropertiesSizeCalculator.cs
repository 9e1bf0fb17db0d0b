using Eldeza.ParametricModeling.DataDefinition;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Estimates an upper bound on the heap size of a graphic's properties, which the store uses for
/// memory accounting.
/// </summary>
internal static class ParametricGraphicPropertiesSizeCalculator
{
    public static long Compute(ParametricGraphicProperties properties)
    {
        Guard.ThrowIf.Argument.IsNull(properties);

        // A parametric graphic record's value holds the same connection points and area, and sizes
        // them when it is made.
        return new ParametricGraphicValue(properties.ConnectionPoints, properties.SurfaceArea).SizeInBytes;
    }
}
