using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Неизменяемая матрица аффинного преобразования точек модели: перенос и три оси.
/// </summary>
[PublicAPI]
[Serializable]
public sealed class TransformationMatrix
{
    private readonly Position3D _translation;
    private readonly Vector3 _xAxis;
    private readonly Vector3 _yAxis;
    private readonly Vector3 _zAxis;

    public TransformationMatrix(in Position3D translation, in Vector3 xAxis, in Vector3 yAxis, in Vector3 zAxis)
    {
        _translation = translation;
        _xAxis = xAxis;
        _yAxis = yAxis;
        _zAxis = zAxis;
    }

    /// <summary>
    /// Переводит точку из системы координат матрицы: перенос плюс координаты точки вдоль осей.
    /// </summary>
    public Position3D Transform(in Position3D position)
    {
        var x = ValueObjectsAccess.Meter.ValueInMeter(position.X);
        var y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
        var z = ValueObjectsAccess.Meter.ValueInMeter(position.Z);

        return new Position3D(
            _translation.X + ValueObjectsAccess.Meter.FromMeter(x * _xAxis.X + y * _yAxis.X + z * _zAxis.X),
            _translation.Y + ValueObjectsAccess.Meter.FromMeter(x * _xAxis.Y + y * _yAxis.Y + z * _zAxis.Y),
            _translation.Z + ValueObjectsAccess.Meter.FromMeter(x * _xAxis.Z + y * _yAxis.Z + z * _zAxis.Z));
    }
}
