using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Вспомогательный класс для обработки типов осей трасс.
/// </summary>
public static partial class TraceAxisKindHelper
{
    /// <remarks>
    /// Трассы могут типизироваться осями по структуре. Если мы оперируем такой осью,
    /// нам нужно конкретизировать ее на конкретную ось трассы по точке соединения.
    /// Данный список начинается с оси по структуре, за которой следуют остальные оси, кроме Contour.
    /// </remarks>
    public static readonly IReadOnlyList<TraceAxisKind> TraceAxisKindsWithoutByStructure = GetTraceAxisKinds();

    /// <summary>
    /// Kinds are tried in TraceAxisKindsWithoutByStructure order, and the first whose lines
    /// intersect or coincide wins. On false, secondAxisPosition holds the value from the last kind
    /// tried, not default.
    /// </summary>
    public static bool TryGetIntersectedAxisKind(
        in ConnectionPointParameters first,
        in ConnectionPointParameters second,
        out TraceAxisKind intersectedTraceAxisKind,
        out Position3D secondAxisPosition)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(first.IsInitialized, nameof(first));
        Guard.ThrowIf.Argument.IsStructNotInitialized(second.IsInitialized, nameof(second));

        // These defaults survive only if the kind list is empty, because secondAxisPosition is
        // overwritten on every iteration.
        intersectedTraceAxisKind = default;
        secondAxisPosition = default;

        // Мы начинаем итерировать все оси, чтобы определить, существует ли ось, пересекающая другие две оси.
        // в этих двух точках соединения.
        foreach (var axisKind in TraceAxisKindsWithoutByStructure)
        {
            var firstAxisPosition = first.GetTraceAxisPosition(axisKind);
            secondAxisPosition = GetSecondAxisPosition(first, second, firstAxisPosition);

            var areIntersect = LineIntersectionHelper.AreLinesIntersectOrCoincide(firstAxisPosition, first.Direction,
                secondAxisPosition, second.Direction);

            if (areIntersect)
            {
                intersectedTraceAxisKind = axisKind;

                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// ByStructureAxis is moved to the front so it wins over any other matching kind. The remaining
    /// kinds follow enum value order.
    /// </summary>
    private static IReadOnlyList<TraceAxisKind> GetTraceAxisKinds() =>
        Enum.GetValues(typeof(TraceAxisKind))
            .Cast<TraceAxisKind>()
            .Where(axis => axis != TraceAxisKind.ByStructureAxis)
            .Prepend(TraceAxisKind.ByStructureAxis)
            .ToList();
}
