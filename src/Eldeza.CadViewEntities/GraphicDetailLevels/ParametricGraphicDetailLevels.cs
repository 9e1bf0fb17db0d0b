/*
 * Holds one precision range per object, obtained from its bounding box through a precision range
 * calculator, and tells whether a requested precision allows simplified graphics.
 */
using System.Collections.Immutable;
using Eldeza.MeshDecimation;
using Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

public sealed record ParametricGraphicDetailLevels
{
    /// <summary>
    /// Add(-1) moves one step down from PrecisionRange.MaxRange; this range serves every object
    /// whose bounding box is none.
    /// </summary>
    private static readonly PrecisionRange MaxSupportedPrecision = PrecisionRange.MaxRange.Add(-1);

    public static ParametricGraphicDetailLevels DefaultSimplificationThreshold { get; } =
        new(ImmutableArray.Create(MaxSupportedPrecision));

    private ParametricGraphicDetailLevels(ImmutableArray<PrecisionRange> precisionRanges)
    {
        PrecisionRanges = precisionRanges;
    }

    public ImmutableArray<PrecisionRange> PrecisionRanges { get; }

    public static ParametricGraphicDetailLevels EvaluateDetailLevels(
        BoundingBox3D boundingBox,
        IConcurrentPrecisionRangeCalculator precisionRangeCalculator)
    {
        ThrowIf.Argument.IsNull(precisionRangeCalculator);

        // An empty bounding box skips the calculator and reuses the shared default instance.
        if (boundingBox.IsNone())
        {
            return DefaultSimplificationThreshold;
        }

        PrecisionRange simplifiedGraphicRange =
            precisionRangeCalculator.GetSimplifiedGraphicRange(boundingBox);

        return new ParametricGraphicDetailLevels(ImmutableArray.Create(simplifiedGraphicRange));
    }

    public bool GraphicsCanBeSimplified(PrecisionRange precision)
    {
        ThrowIf.Precondition.Failed(PrecisionRanges.Length == 1, $"{nameof(PrecisionRanges)} must contains only one precision range.");
        // Only a strictly positive difference from the stored range returns true; a difference of
        // zero or less returns false.
        return precision.DiffTo(PrecisionRanges[0]) > 0;
    }
}
