using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция округления в указанную сторону Length до Length.
/// </summary>
[CustomFunction]
public sealed class RoundFunctionForPointElementCount : ICustomFunction<Distance, Length, Distance, Distance, Distance, int>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "Round";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.RoundPointElementCountDescription;

    /// <summary>
    /// Функция округления в указанную сторону Length до Length.
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="axisLength">Общая длина осевой линии.</param>
    /// <param name="distanceBetweenElements">Расстояние между элементами.</param>
    /// <param name="beginOffset">Смещение в начале осевой линии.</param>
    /// <param name="endOffset">Смещение в конце осевой линии.</param>
    /// <param name="minimumLastSegmentLengthBetweenElements">Минимальная длина последнего сегмента между элементами.</param>
    public int Evaluate(
        ExpressionEvaluationContext evaluationContext,
        Distance axisLength,
        Length distanceBetweenElements,
        Distance beginOffset,
        Distance endOffset,
        Distance minimumLastSegmentLengthBetweenElements)
    {
        // Only the Length argument is null-checked here. The Distance arguments are used directly
        // in the arithmetic below.
        ThrowIf.Argument.IsNull(distanceBetweenElements);

        var totalOffset = beginOffset + endOffset;

        // The offsets are removed from both ends before counting, so elements are placed only on
        // the remaining span.
        var preparedLength = axisLength - totalOffset;
        // Offsets longer than the axis leave no room for any element, so the count is zero rather
        // than negative.
        if (preparedLength.LessThan(Meter.Zero, Meter.Epsilon))
        {
            return 0;
        }

        // A minimum last segment shorter than the end offset would give a negative distance.
        // Treating it as zero means no tail length is required.
        if (!Distance.TryCreate(minimumLastSegmentLengthBetweenElements - endOffset, out var minimumLastSegmentLength))
        {
            minimumLastSegmentLength = Distance.Zero;
        }

        // When the offsets consume the whole axis, a single element is still counted unless a
        // positive tail length is required.
        if (preparedLength.Equals(Meter.Zero, Meter.Epsilon) && minimumLastSegmentLength.GreaterThan(Distance.Zero, Distance.Epsilon))
        {
            return 0;
        }

        // Intervals plus one gives the element count. For example, a 10 m span with 3 m spacing
        // gives 3.33 + 1 = 4.33.
        var baseResult = ((double)(Distance.CreateOrThrow(preparedLength) / (Distance)distanceBetweenElements)) + 1.0;

        // The fractional remainder times the spacing is the leftover tail. In the example above it
        // is 0.33 * 3 m = 1 m. A tail under the minimum rounds down to 4, otherwise the count
        // rounds up to 5.
        return ((baseResult - Math.Floor(baseResult)) * distanceBetweenElements)
            .LessThan(minimumLastSegmentLength.Meter, Meter.Epsilon)
            ? (int)Math.Floor(baseResult)
            : (int)Math.Ceiling(baseResult);
    }
}
