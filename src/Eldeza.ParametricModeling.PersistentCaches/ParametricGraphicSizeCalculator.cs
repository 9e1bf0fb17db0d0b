using Eldeza.FasterKV.FasterHeapSizeTracking;
using Eldeza.ParametricModeling.DataDefinition;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
/// Estimates an upper bound on the heap size of a graphic, which the store uses for memory
/// accounting.
/// </summary>
internal static class ParametricGraphicSizeCalculator
{
    public static long Compute(ParametricGraphic graphic)
    {
        Guard.ThrowIf.Argument.IsNull(graphic);

        // The graphic's record key already counts the bytes and every variable name and value; the
        // graphic object wraps it.
        return HeapSizeUpperBoundBuilder.ForReferenceType<ParametricGraphic>(graphic.Key.SizeInBytes).Build();
    }
}
