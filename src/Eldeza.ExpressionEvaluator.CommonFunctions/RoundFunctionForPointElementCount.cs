/*
 * Exposes a five-argument Round formula function that counts elements spaced evenly along an axis.
 * Both offsets are cut from the axis length, the rest is divided by the spacing, and one is added.
 * The fraction is rounded down when its leftover length is shorter than the minimum last segment,
 * and up otherwise.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class RoundFunctionForPointElementCount :
    ICustomFunction<Distance, Length, Distance, Distance, Distance, int>, IDocumentableFunction
{
    public string Name => "Round";

    public string Description => Resources.Strings.RoundPointElementCountDescription;

    public int Evaluate(
        ExpressionEvaluationContext evaluationContext,
        Distance axisLength,
        Length distanceBetweenElements,
        Distance beginOffset,
        Distance endOffset,
        Distance minimumLastSegmentLengthBetweenElements)
    {
        ThrowIf.Argument.IsNull(distanceBetweenElements, nameof(distanceBetweenElements));
        Distance totalOffsetDistance = beginOffset + endOffset;
        Meter axisLengthWithOffsets = axisLength - totalOffsetDistance;

        if (axisLengthWithOffsets.LessThan(Meter.Zero, Meter.Epsilon))
            return 0;

        // The minimum last segment is measured net of endOffset; when TryCreate fails, it becomes
        // zero.
        if (!Distance.TryCreate(
                minimumLastSegmentLengthBetweenElements - endOffset,
                out Distance minimumLastSegmentLength))
        {
            minimumLastSegmentLength = Distance.Zero;
        }

        if (axisLengthWithOffsets.Equals(Meter.Zero, Meter.Epsilon)
            && minimumLastSegmentLength.GreaterThan(Distance.Zero, Distance.Epsilon))
        {
            return 0;
        }

        double elementCount =
            (Distance.CreateOrThrow(axisLengthWithOffsets) / distanceBetweenElements) + 1;

        // Example: with 10 m left and a 3 m spacing the count is 4.333, and the leftover is 0.333
        // × 3 = 1 m, so a 1.5 m minimum gives 4 and no minimum gives 5.
        if (((elementCount - Math.Floor(elementCount)) * distanceBetweenElements)
            .LessThan(minimumLastSegmentLength.Meter, Meter.Epsilon))
        {
            return (int)Math.Floor(elementCount);
        }

        return (int)Math.Ceiling(elementCount);
    }
}
