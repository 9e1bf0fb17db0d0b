using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

/// <summary>
/// Методы расширения, которые могут применяться для <see cref="TraceGeometry"/>.
/// </summary>
public static partial class TraceGeometryExtensions
{
    /// <summary>
    /// Подогнать геометрию по оси.
    /// </summary>
    /// <param name="productGeometry">Геометрию трассы.</param>
    /// <param name="axisPlacement">Информация о размещении трассы по оси.</param>
    /// <returns>Подогнанная геометрия трассы.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="productGeometry"/> - null.</exception>
    /// <exception cref="TraceGeometryException">
    /// Ни одно из условий не выполняется:
    /// <para>1. Трасса не входит в состав конструкции, построена вне какой-либо оси.</para>
    /// <para>2. Трасса входит в состав конструкции и расположена по оси. При этом:</para>
    /// <para>2.1 Интерполяция оси элемента отличается от линейной.</para>
    /// <para>2.2 Число опорных точек оси отличается от 2х</para>
    /// <para>2.3 Ось элемента не идеально прямая.</para>
    /// </exception>
    public static TraceGeometry FitToAxis(this TraceGeometry productGeometry, TraceAxisPlacement axisPlacement)
    {
        // The argument checks run here because the placement struct is unpacked before delegating.
        Guard.ThrowIf.Argument.IsNull(productGeometry);
        Guard.ThrowIf.Argument.IsStructNotInitialized(axisPlacement.IsInitialized, nameof(axisPlacement));

        // This passes the placement's StartTraceCenterPosition as the fourth argument.
        return productGeometry.FitToAxis(
            axisPlacement.Start,
            axisPlacement.End,
            axisPlacement.Kind,
            axisPlacement.StartTraceCenterPosition);
    }

    /// <summary>
    /// Подогнать геометрию по оси.
    /// </summary>
    /// <param name="productGeometry">Геометрию трассы.</param>
    /// <param name="beginAxis">Координата начала оси.</param>
    /// <param name="endAxis">Координата конца оси.</param>
    /// <param name="traceAxisKind">Тип оси.</param>
    /// <returns>Подогнанная геометрия трассы.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="productGeometry"/> - null.</exception>
    /// <exception cref="TraceGeometryException">
    /// Ни одно из условий не выполняется:
    /// <para>1. Трасса не входит в состав конструкции, построена вне какой-либо оси.</para>
    /// <para>2. Трасса входит в состав конструкции и расположена по оси. При этом:</para>
    /// <para>2.1 Интерполяция оси элемента отличается от линейной.</para>
    /// <para>2.2 Число опорных точек оси отличается от 2х</para>
    /// <para>2.3 Ось элемента не идеально прямая.</para>
    /// </exception>
    public static TraceGeometry FitToAxis(this TraceGeometry productGeometry, Position3D beginAxis, Position3D endAxis,
        TraceAxisKind traceAxisKind)
    {
        // The null check happens before delegating, so a null receiver fails in this overload.
        Guard.ThrowIf.Argument.IsNull(productGeometry);

        // Null takes the place of the start trace center position that the placement overload
        // supplies.
        return productGeometry.FitToAxis(beginAxis, endAxis, traceAxisKind, null);
    }
}
