using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Предоставляет функции для работы с частью оси трассы.
/// </summary>
/// <remarks>
/// Конструкции по сути есть полилинии. Это могут быть прямые линии или дуги, которые также аппроксимируются прямыми линиями.
/// Точки, описывающие данные элементы оси, называются опорными точками. На сборку мы получаем часть оси, которој
/// соответствует интереувающему нас элементу. Для работы с осью нам нужны не только ее опорные точки, но и параметры ее интерполяции.
/// То есть способ, которым ее точки получилось соеденить. Это либо линейная интерполяция, по которой были построены прямые линии, идущие от одной точки к другой,
/// либо круговая интерполяция, по которой построены дуги. Дугу, в отличие от линии, нельзя описать двумя опорными точками.
/// Для этих целей и нужен данный класс. Он позволяет отсечь начало и конец оси с учетом ее интерполяции.
/// </remarks>
public static class SubAxisHelper
{
    /// <summary>
    /// Получает часть оси на основе ее интерполяции и заданных смещений начала и конца.
    /// </summary>
    /// <param name="interpolationPoints">Точки оси трассы.</param>
    /// <param name="interpolation">Тип интерполяция для оси.</param>
    /// <param name="beginOffset">Смещение от начала оси.</param>
    /// <param name="endOffset">Смещение от конца оси.</param>
    /// <returns>Координаты начала и конца линии или дуги.</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="interpolationPoints" /> is <see langword="null" /></exception>
    public static IReadOnlyList<Position3D> SubAxis(IReadOnlyList<Position3D> interpolationPoints, TraceSegmentInterpolation interpolation,
        Distance beginOffset, Distance endOffset)
    {
        // Null is rejected up front. An empty or one-point list is still accepted and is returned
        // unchanged further down.
        Guard.ThrowIf.Argument.IsNull(interpolationPoints);

        // Если смещения начала и конца равны нулю, то возвращаются исходные точки оси
        if (beginOffset.Equals(Distance.Zero, Distance.Epsilon) && endOffset.Equals(Distance.Zero, Distance.Epsilon))
        {
            // The caller gets the same list instance back, not a copy, so mutating the result
            // would affect the input.
            return interpolationPoints;
        }

        // Если c помощью оси нельзя построить линию или дугу, то возвращаются исходные точки оси
        if (interpolationPoints.Count < 2)
        {
            // With fewer than two points no line or arc exists, so non-zero offsets are ignored
            // here rather than producing an empty result.
            return interpolationPoints;
        }

        switch (interpolation)
        {
            case TraceSegmentInterpolation.Linear:
                return LinearSubAxis(interpolationPoints, beginOffset, endOffset);
            case TraceSegmentInterpolation.CircularArc:
                return ArcSubAxis(interpolationPoints, beginOffset, endOffset);
            default:
                // Only Linear and CircularArc are handled; any other interpolation value throws.
                throw new ArgumentOutOfRangeException(nameof(interpolation), interpolation, null);
        }
    }

    /// <summary>
    /// Получает координаты начала и конца линии на основе заданных смещений начала и конца.
    /// </summary>
    /// <param name="interpolationPoints">Точки оси трассы.</param>
    /// <param name="beginOffset">Смещение от начала оси.</param>
    /// <param name="endOffset">Смещение от конца оси.</param>
    /// <returns>Координаты начала и конца линии.</returns>
    private static IReadOnlyList<Position3D> LinearSubAxis(IReadOnlyList<Position3D> interpolationPoints,
        Distance beginOffset, Distance endOffset)
    {
        var lineLength = CurveLengthCalculator.LineLength(interpolationPoints);

        // If the offsets together reach the axis length (within Epsilon), nothing remains and an
        // empty array is returned, not null. Example: length 2 m with offsets 1 m and 1 m gives an
        // empty result.
        if (lineLength.LessThanOrEqual(beginOffset + endOffset, Distance.Epsilon))
        {
            return Array.Empty<Position3D>();
        }

        // The result is always exactly two points, at beginOffset and at lineLength - endOffset
        // from the start. Example: length 5 m with offsets 1 m and 0.5 m gives points at 1 m and
        // 4.5 m.
        var beginLinePoint =
            PositionOnAxisHelper.CalculateTransformation(TraceSegmentInterpolation.Linear, interpolationPoints, beginOffset.Meter)
                .Translation;
        var endLinePoint =
            PositionOnAxisHelper.CalculateTransformation(TraceSegmentInterpolation.Linear, interpolationPoints, lineLength - endOffset)
                .Translation;

        return new[] { beginLinePoint, endLinePoint };
    }

    /// <summary>
    /// Получает координаты начала и конца дуги на основе заданных смещений начала и конца.
    /// </summary>
    /// <param name="interpolationPoints">Опорные точки дуги.</param>
    /// <param name="beginOffset">Смещение от начала оси.</param>
    /// <param name="endOffset">Смещение от конца оси.</param>
    /// <returns>Координаты начала и конца дуги.</returns>
    private static IReadOnlyList<Position3D> ArcSubAxis(IReadOnlyList<Position3D> interpolationPoints,
        Distance beginOffset, Distance endOffset)
    {
        var arcLength = CurveLengthCalculator.ArcLength(interpolationPoints);

        if (arcLength.LessThanOrEqual(beginOffset + endOffset, Distance.Epsilon))
        {
            return Array.Empty<Position3D>();
        }

        // The out index is the arc segment that holds the cut point; it selects which segment is
        // rebuilt below.
        var beginArcPoint = PositionOnAxisHelper.PositionOnArc(interpolationPoints, beginOffset.Meter, out var beginSegmentIndex)
            .Translation;

        var endArcPoint = PositionOnAxisHelper
            .PositionOnArc(interpolationPoints, arcLength - endOffset, out var endSegmentIndex)
            .Translation;

        // The segments are copied into a list so the two cut segments can be replaced in place.
        var segments = interpolationPoints.GetArcSegments().ToList();

        // Для начального сегмента середина ищется на участке от его конца до точки отсечения
        var (beginSegmentStart, beginSegmentMiddle, beginSegmentEnd) = segments[beginSegmentIndex];
        var middlePoint = ArcHelper.GetSegmentMiddlePoint((beginSegmentEnd, beginSegmentMiddle, beginSegmentStart), beginArcPoint);
        // The begin segment now runs from the cut point to its original end.
        segments[beginSegmentIndex] = (beginArcPoint, middlePoint, beginSegmentEnd);

        // This read must follow the begin replacement. When both cuts fall in one segment, its
        // start is already the begin cut point, and the segment ends up spanning begin cut to end
        // cut.
        var (startEndArcSegment, _, _) = segments[endSegmentIndex];
        middlePoint = ArcHelper.GetSegmentMiddlePoint(segments[endSegmentIndex], endArcPoint);
        // The end segment keeps its start and now ends at the cut point, with its middle
        // recomputed for the shorter arc.
        segments[endSegmentIndex] = (startEndArcSegment, middlePoint, endArcPoint);

        // Only segments from the begin index through the end index are kept. Example: indices 1
        // and 3 keep three segments.
        return segments.Skip(beginSegmentIndex).Take(endSegmentIndex - beginSegmentIndex + 1).GetAnchorPoints().ToList();
    }
}
