using Eldeza.CommonValueObjects;
using Eldeza.Geometry.Customization;
using Eldeza.GraphicPrimitives.DTO;

using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Geometry.Room;

/// <summary>
/// Построение сетки помещения по контуру пола: пол (он же потолок, сдвинутый на высоту) и стены.
/// </summary>
public static partial class RoomGeometry
{
    /// <summary>
    /// Цвет помещения по умолчанию: светло-голубой, полупрозрачный.
    /// </summary>
    public static Color DefaultColor { get; } = Color.FromSRgb(173, 216, 230, 128, false);

    /// <summary>
    /// Добавляет вершины контура и треугольники, покрывающие его (разбиение отсечением «ушей» в плоскости XY).
    /// Если последняя точка контура совпадает с первой, она добавляется как вершина, но в грани не входит.
    /// </summary>
    /// <param name="vertices">Точки контура пола в порядке обхода (не менее трёх).</param>
    /// <param name="builder">Агрегатор вершин и граней.</param>
    public static void GenerateFloorMesh<TBuilder>(ReadOnlyList<Position3DDataTransferObject> vertices, ref TBuilder builder)
        where TBuilder : struct, IVerticesAggregator<Position3DDataTransferObject>, IFacesAggregatorAtOnce
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(vertices.IsValid, nameof(vertices));

        Position3DDataTransferObject[] points = ToArray(vertices);
        builder.EnsureVerticesCapacity(points.Length);
        foreach (Position3DDataTransferObject vertex in points)
        {
            builder.AddVertex(vertex);
        }

        builder.SetFaces(Triangulate(points));
    }

    /// <summary>
    /// Добавляет по прямоугольной стене (четыре вершины, две грани) на каждый отрезок контура,
    /// включая замыкающий отрезок от последней точки к первой.
    /// </summary>
    /// <param name="vertices">Точки контура пола в порядке обхода.</param>
    /// <param name="height">Высота помещения.</param>
    /// <param name="builder">Агрегатор вершин и граней.</param>
    public static void GenerateWallsMesh<TBuilder>(ReadOnlyList<Position3DDataTransferObject> vertices, double height, ref TBuilder builder)
        where TBuilder : struct, IVerticesAggregator<Position3DDataTransferObject>, IFacesAggregatorByOne
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(vertices.IsValid, nameof(vertices));

        Position3DDataTransferObject[] points = ToArray(vertices);
        int count = OpenCount(points);
        builder.EnsureVerticesCapacity(count * 4);
        builder.EnsureFacesCapacity(count * 2);
        for (var i = 0; i < count; i++)
        {
            Position3DDataTransferObject start = points[i];
            Position3DDataTransferObject end = points[(i + 1) % count];
            int first = i * 4;
            builder.AddVertex(start);
            builder.AddVertex(end);
            builder.AddVertex(end with { Z = end.Z + height });
            builder.AddVertex(start with { Z = start.Z + height });
            builder.AddFace(first, first + 1, first + 2);
            builder.AddFace(first, first + 2, first + 3);
        }
    }

    private static Position3DDataTransferObject[] ToArray(ReadOnlyList<Position3DDataTransferObject> vertices)
    {
        var points = new Position3DDataTransferObject[vertices.Count];
        for (var i = 0; i < points.Length; i++)
        {
            points[i] = vertices[i];
        }

        return points;
    }

    /// <summary>
    /// Количество различных точек контура: замыкающая точка, равная первой, не считается.
    /// </summary>
    private static int OpenCount(IReadOnlyList<Position3DDataTransferObject> vertices)
    {
        int count = vertices.Count;
        return count > 1 && vertices[0] == vertices[count - 1] ? count - 1 : count;
    }

    /// <summary>
    /// Разбивает простой многоугольник на треугольники отсечением «ушей»; треугольники обходятся
    /// против часовой стрелки при взгляде сверху.
    /// </summary>
    private static IReadOnlyList<int> Triangulate(IReadOnlyList<Position3DDataTransferObject> vertices)
    {
        int count = OpenCount(vertices);
        var remaining = Enumerable.Range(0, count).ToList();
        if (SignedArea(vertices, remaining) < 0)
        {
            remaining.Reverse();
        }

        var indices = new List<int>((count - 2) * 3);
        while (remaining.Count > 3)
        {
            int ear = FindEar(vertices, remaining);
            if (ear < 0)
            {
                // Вырожденный или самопересекающийся контур: оставшееся закрывается веером.
                break;
            }

            int previous = remaining[(ear + remaining.Count - 1) % remaining.Count];
            int next = remaining[(ear + 1) % remaining.Count];
            indices.AddRange(new[] { previous, remaining[ear], next });
            remaining.RemoveAt(ear);
        }

        for (var i = 1; i + 1 < remaining.Count; i++)
        {
            indices.AddRange(new[] { remaining[0], remaining[i], remaining[i + 1] });
        }

        return indices;
    }

    private static int FindEar(IReadOnlyList<Position3DDataTransferObject> vertices, List<int> polygon)
    {
        for (var i = 0; i < polygon.Count; i++)
        {
            Position3DDataTransferObject a = vertices[polygon[(i + polygon.Count - 1) % polygon.Count]];
            Position3DDataTransferObject b = vertices[polygon[i]];
            Position3DDataTransferObject c = vertices[polygon[(i + 1) % polygon.Count]];
            if (Cross(a, b, c) <= 0)
            {
                continue;
            }

            var containsOther = false;
            foreach (int other in polygon)
            {
                Position3DDataTransferObject p = vertices[other];
                if (p != a && p != b && p != c && Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0)
                {
                    containsOther = true;
                    break;
                }
            }

            if (!containsOther)
            {
                return i;
            }
        }

        return -1;
    }

    private static double Cross(Position3DDataTransferObject a, Position3DDataTransferObject b, Position3DDataTransferObject c)
        => (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);

    private static double SignedArea(IReadOnlyList<Position3DDataTransferObject> vertices, List<int> polygon)
    {
        double area = 0;
        for (var i = 0; i < polygon.Count; i++)
        {
            Position3DDataTransferObject a = vertices[polygon[i]];
            Position3DDataTransferObject b = vertices[polygon[(i + 1) % polygon.Count]];
            area += a.X * b.Y - b.X * a.Y;
        }

        return area / 2;
    }
}
