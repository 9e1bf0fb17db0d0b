using Eldeza.GraphicPrimitives.DTO;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Room;

/// <summary>
/// Контур, верхние точки и тело помещения в координатах модели, как их рисует представление помещения.
/// </summary>
public static partial class RoomGeometry
{
    /// <summary>
    /// Замыкает контур: контур, последняя точка которого равна первой, берётся как есть, иначе к нему добавляется
    /// его первая точка. Контур менее чем из трёх различных точек не замыкается.
    /// </summary>
    /// <param name="points">Точки контура пола в порядке обхода.</param>
    /// <param name="closed">Замкнутый контур, или пустой, если контур не замыкается.</param>
    public static bool TryClosePolyline(ReadOnlyList<Position3D> points, out ClosedOrEmptyPolyline closed)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid, nameof(points));

        int count = points.Count > 1 && points[0].Equals(points[points.Count - 1]) ? points.Count - 1 : points.Count;
        if (count < ClosedPolyline.ClosablePolylineMinPoints)
        {
            closed = ClosedOrEmptyPolyline.Empty;
            return false;
        }

        var builder = ConstantList.CreateBuilder<Position3D>(count + 1);
        for (var i = 0; i < count; i++)
        {
            builder.Add(points[i]);
        }

        builder.Add(points[0]);
        closed = new ClosedOrEmptyPolyline(builder.MoveToConstant());
        return true;
    }

    /// <summary>
    /// Точки контура, поднятые на высоту помещения, в том же порядке и количестве.
    /// </summary>
    public static ConstantList<Position3D> ToTopPoints(ConstantList<Position3D> points, Length height)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid, nameof(points));

        var builder = ConstantList.CreateBuilder<Position3D>(points.Count);
        foreach (Position3D point in points)
        {
            builder.Add(Raise(point, height));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Тело помещения по замкнутому контуру пола: пол, потолок на высоте помещения и стены.
    /// </summary>
    public static RoomBody ToMesh(ClosedPolyline bottom, Length height)
    {
        var floorPoints = new Position3DDataTransferObject[bottom.Size];
        var ceilingPoints = new Position3DDataTransferObject[bottom.Size];
        for (var i = 0; i < bottom.Size; i++)
        {
            floorPoints[i] = ToDataTransferObject(bottom[i]);
            ceilingPoints[i] = ToDataTransferObject(Raise(bottom[i], height));
        }

        var floor = new MeshAggregator(bottom.Size);
        GenerateFloorMesh(floorPoints, ref floor);
        var ceiling = new MeshAggregator(bottom.Size);
        GenerateFloorMesh(ceilingPoints, ref ceiling);
        var walls = new MeshAggregator(bottom.Size * 4);
        GenerateWallsMesh(floorPoints, ValueObjectsAccess.Meter.ValueInMeter(height.Meter), ref walls);

        return new RoomBody(walls.ToMesh(), ceiling.ToMesh(), floor.ToMesh());
    }

    /// <summary>
    /// Сдвигает угол помещения, за ручку которого тянут: ручки 0..N-1 стоят в углах пола, N..2N-1 в углах потолка
    /// (N — число углов), и любая из них сдвигает на смещение весь вертикальный край угла, внизу и вверху.
    /// </summary>
    public static (ClosedPolyline Bottom, ClosedPolyline Top) ShiftPoint(ClosedPolyline bottom, ClosedPolyline top, SpaceVector offset, int gripIndex)
    {
        Guard.ThrowIf.Precondition.Failed(bottom.Size == top.Size, "The bottom and top outlines must have the same points count");
        int corners = bottom.Size - 1;
        Guard.ThrowIf.Argument.OutOfRange(gripIndex, 0, corners * 2 - 1);

        int corner = gripIndex % corners;
        return (Shift(bottom, corner, offset), Shift(top, corner, offset));
    }

    /// <summary>
    /// Сдвигает угол замкнутого контура; первый угол сдвигается вместе с замыкающей точкой.
    /// </summary>
    private static ClosedPolyline Shift(ClosedPolyline polyline, int corner, SpaceVector offset)
    {
        var builder = ConstantList.CreateBuilder<Position3D>(polyline.Size);
        for (var i = 0; i < polyline.Size; i++)
        {
            bool shifted = i == corner || (corner == 0 && i == polyline.Size - 1);
            builder.Add(shifted ? polyline[i] + offset : polyline[i]);
        }

        return new ClosedPolyline(builder.MoveToConstant());
    }

    private static Position3D Raise(Position3D point, Length height) => new(point.X, point.Y, point.Z + height.Meter);

    private static Position3DDataTransferObject ToDataTransferObject(Position3D point) => new(
        ValueObjectsAccess.Meter.ValueInMeter(point.X),
        ValueObjectsAccess.Meter.ValueInMeter(point.Y),
        ValueObjectsAccess.Meter.ValueInMeter(point.Z));

    /// <summary>
    /// Собирает вершины и грани, которые добавляют построители пола и стен, в сетку в координатах модели.
    /// </summary>
    private struct MeshAggregator : Customization.IVerticesAggregator<Position3DDataTransferObject>, Customization.IFacesAggregatorAtOnce,
        Customization.IFacesAggregatorByOne
    {
        private readonly List<Position3D> _vertices;
        private readonly List<int> _faces;

        public MeshAggregator(int capacity)
        {
            _vertices = new List<Position3D>(capacity);
            _faces = new List<int>(capacity * 3);
        }

        public void EnsureVerticesCapacity(int count) => _vertices.EnsureCapacity(count);

        public void AddVertex(in Position3DDataTransferObject vertex) => _vertices.Add(new Position3D(
            ValueObjectsAccess.Meter.FromMeter(vertex.X),
            ValueObjectsAccess.Meter.FromMeter(vertex.Y),
            ValueObjectsAccess.Meter.FromMeter(vertex.Z)));

        public void SetFaces(IReadOnlyList<int> indices)
        {
            _faces.Clear();
            _faces.AddRange(indices);
        }

        public void EnsureFacesCapacity(int count) => _faces.EnsureCapacity(count * 3);

        public void AddFace(int i1, int i2, int i3)
        {
            _faces.Add(i1);
            _faces.Add(i2);
            _faces.Add(i3);
        }

        public Eldeza.Mesh.Mesh ToMesh() => new(_vertices, _faces);
    }
}
