using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Неизменяемая матрица аффинного преобразования точек модели: перенос (начало локальной системы
/// координат) и её оси X, Y и Z.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class TransformationMatrix
{
    /// <summary>
    /// Тождественное преобразование: без переноса, оси совпадают с мировыми.
    /// </summary>
    public static readonly TransformationMatrix Identity =
        new(Position3D.Zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));

    public TransformationMatrix(in Position3D translation, in Vector3 xAxis, in Vector3 yAxis, in Vector3 zAxis)
    {
        Translation = translation;
        XAxis = xAxis;
        YAxis = yAxis;
        ZAxis = zAxis;
    }

    public Position3D Translation { get; }

    public Vector3 XAxis { get; }

    public Vector3 YAxis { get; }

    public Vector3 ZAxis { get; }

    /// <summary>
    /// Переводит точку из системы координат матрицы: перенос плюс координаты точки вдоль осей.
    /// </summary>
    public Position3D Transform(in Position3D position)
    {
        var x = ValueObjectsAccess.Meter.ValueInMeter(position.X);
        var y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
        var z = ValueObjectsAccess.Meter.ValueInMeter(position.Z);

        return new Position3D(
            Translation.X + ValueObjectsAccess.Meter.FromMeter(x * XAxis.X + y * YAxis.X + z * ZAxis.X),
            Translation.Y + ValueObjectsAccess.Meter.FromMeter(x * XAxis.Y + y * YAxis.Y + z * ZAxis.Y),
            Translation.Z + ValueObjectsAccess.Meter.FromMeter(x * XAxis.Z + y * YAxis.Z + z * ZAxis.Z));
    }

    /// <summary>
    /// Композиция: сначала <paramref name="inner"/>, затем <paramref name="outer"/>, так что
    /// (outer * inner).Transform(p) = outer.Transform(inner.Transform(p)).
    /// </summary>
    public static TransformationMatrix operator *(TransformationMatrix outer, TransformationMatrix inner) =>
        new(outer.Transform(inner.Translation),
            outer.TransformDirection(inner.XAxis),
            outer.TransformDirection(inner.YAxis),
            outer.TransformDirection(inner.ZAxis));

    /// <summary>
    /// Та же система координат (начало на месте), повёрнутая вокруг <paramref name="axis"/> на
    /// <paramref name="angle"/>: её оси поворачиваются на -<paramref name="angle"/>, так что
    /// координаты в ней неподвижных направлений поворачиваются на <paramref name="angle"/>.
    /// </summary>
    public TransformationMatrix RotateCoordinateSystem(in Vector3 axis, Angle angle)
    {
        var unitAxis = axis.Normalize();
        var cos = Math.Cos(-angle.Radians);
        var sin = Math.Sin(-angle.Radians);

        return new TransformationMatrix(
            Translation,
            Rotate(XAxis, unitAxis, cos, sin),
            Rotate(YAxis, unitAxis, cos, sin),
            Rotate(ZAxis, unitAxis, cos, sin));
    }

    /// <summary>
    /// Та же система координат, повёрнутая как в <see cref="RotateCoordinateSystem(in Vector3, Angle)"/>,
    /// но вокруг оси, проходящей через <paramref name="origin"/>: начало поворачивается вокруг неё вместе с осями.
    /// </summary>
    public TransformationMatrix RotateCoordinateSystem(in Position3D origin, in Vector3 axis, Angle angle)
    {
        var meter = ValueObjectsAccess.Meter;
        var offset = new Vector3(
            meter.ValueInMeter(Translation.X) - meter.ValueInMeter(origin.X),
            meter.ValueInMeter(Translation.Y) - meter.ValueInMeter(origin.Y),
            meter.ValueInMeter(Translation.Z) - meter.ValueInMeter(origin.Z));
        var turned = Rotate(offset, axis.Normalize(), Math.Cos(-angle.Radians), Math.Sin(-angle.Radians));
        var axes = RotateCoordinateSystem(axis, angle);

        return new TransformationMatrix(
            new Position3D(origin.X + meter.FromMeter(turned.X), origin.Y + meter.FromMeter(turned.Y), origin.Z + meter.FromMeter(turned.Z)),
            axes.XAxis,
            axes.YAxis,
            axes.ZAxis);
    }

    /// <summary>
    /// Обратное преобразование (см. <see cref="TransformationMatrixStructGeometryExtensions.Inverse"/>).
    /// </summary>
    public TransformationMatrix Inverse() => ((TransformationMatrixStruct)this).Inverse();

    /// <summary>
    /// Та же система координат, повёрнутая на 180° вокруг своей оси X: ось X на месте, оси Y и Z
    /// обращены.
    /// </summary>
    public TransformationMatrix RevertZDirectionAroundX() => new(Translation, XAxis, -YAxis, -ZAxis);

    private Vector3 TransformDirection(in Vector3 direction) =>
        new(direction.X * XAxis.X + direction.Y * YAxis.X + direction.Z * ZAxis.X,
            direction.X * XAxis.Y + direction.Y * YAxis.Y + direction.Z * ZAxis.Y,
            direction.X * XAxis.Z + direction.Y * YAxis.Z + direction.Z * ZAxis.Z);

    // Rodrigues' rotation of the vector about the unit axis.
    private static Vector3 Rotate(in Vector3 vector, in Vector3 unitAxis, double cos, double sin)
    {
        var cross = unitAxis.CrossProduct(vector);
        var along = unitAxis.DotProduct(vector) * (1 - cos);

        return new Vector3(
            vector.X * cos + cross.X * sin + unitAxis.X * along,
            vector.Y * cos + cross.Y * sin + unitAxis.Y * along,
            vector.Z * cos + cross.Z * sin + unitAxis.Z * along);
    }
}
