using Eldeza.CadViewEntities;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Only the first and last points are used; any middle points do not affect the drawing or the
/// bounds.
/// </summary>
internal abstract class LineRepresentation
{
    /// <summary>
    /// Получить ограничивающий параллелепипед для заданных точек. 
    /// </summary>
    /// <param name="points">Список точек для вычисления ограничивающего параллелепипеда.</param>
    /// <returns>Ограничивающий параллелепипед.</returns>
    protected static BoundingBox3D GetBoundBox(IReadOnlyList<Position3D> points)
    {
        Guard.ThrowIf.Argument.IsNull(points);
        // Fewer than two points gives an empty box, matching Draw, which then draws nothing.
        if (points.Count >= 2)
        {
            return BoundingBox3D.Create([points.First(), points.Last()]);
        }

        return BoundingBox3D.None;
    }

    /// <summary>
    /// Выполняет отрисовку линии.
    /// Если <paramref name="points"/> имеет два и более точек - рисует линию между первой и последней точками, иначе без отображения.
    /// </summary>
    /// <param name="points">Список точек.</param>
    /// <param name="geometry">Свойства отрисовки.</param>
    protected static void Draw(IReadOnlyList<Position3D> points, IGiGeometry geometry)
    {
        Guard.ThrowIf.Argument.IsNull(points);
        Guard.ThrowIf.Argument.IsNull(geometry);
        if (points.Count < 2)
        {
            return;
        }

        // The Z axis is passed as the normal, so lines are drawn as if in the XY plane.
        geometry.Line(points.First(), points.Last(), Vector3.ZAxis);
    }

    /// <summary>
    /// Выполняет отрисовку линии в режиме перетаскивания.
    /// Если <paramref name="points"/> имеет два и более точек - рисует линию от точки <paramref name="gripLocation"/>:
    /// <list type="bullet">
    /// <item><paramref name="gripIndex"/> имеет 0 - до последней точки;</item>
    /// <item><paramref name="gripIndex"/> не имеет 0 - до первой точки;</item>
    /// </list>
    /// Если <paramref name="points"/> имеет меньше двух точек - отображение не выполняется.
    /// </summary>
    /// <param name="points">Список точек.</param>
    /// <param name="geometry">Свойства отрисовки.</param>
    /// <param name="gripLocation">Новые координаты перетаскиваемой точки (грипа).</param>
    /// <param name="gripIndex">Идентификатор перетаскиваемой точки.</param>
    protected static void Draw(
        IReadOnlyList<Position3D> points,
        IGiGeometry geometry,
        Position3D gripLocation,
        int gripIndex)
    {
        // Grip 0 is the first point, so the line runs from the dragged location to the last point;
        // any other index anchors to the first point, so an index past the end does not throw.
        Guard.ThrowIf.Argument.IsNull(points);
        Guard.ThrowIf.Argument.IsNull(geometry);
        if (points.Count < 2)
        {
            return;
        }

        var start = gripLocation;
        var name = gripIndex == 0 ? points.Last() : points.First();
        var end = name;
        geometry.Line(start, end, Vector3.ZAxis);
    }
}
