using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Функция, выделения подосевой
/// </summary>
[CustomFunction]
public sealed class SubAxisFunction : ICustomFunction<IReadOnlyList<Position3D>, TraceSegmentInterpolation, Distance, Distance, IReadOnlyList<Position3D>>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "SubAxis";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.SubAxisDescription;

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="points">Точки осевой трассы.</param>
    /// <param name="interpolation">Интерполяция метода прокладки трассы.</param>
    /// <param name="beginOffset">Отступ в начале подосевой трассы</param>
    /// <param name="endOffset">Отступ в конце подосевой трассы</param>
    public IReadOnlyList<Position3D> Evaluate(
        ExpressionEvaluationContext evaluationContext,
        IReadOnlyList<Position3D> points,
        TraceSegmentInterpolation interpolation,
        Distance beginOffset,
        Distance endOffset)
    {
        // Only the list is guarded here. The interpolation and the offsets are passed to the
        // helper unchanged, and the helper alone decides what offsets beyond the axis length
        // produce.
        ThrowIf.Argument.IsNull(points);

        // The trimming itself is done by the shared helper, so this function behaves exactly like
        // other callers of that helper.
        return SubAxisHelper.SubAxis(points, interpolation, beginOffset, endOffset);
    }
}
