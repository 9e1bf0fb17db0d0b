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
}
