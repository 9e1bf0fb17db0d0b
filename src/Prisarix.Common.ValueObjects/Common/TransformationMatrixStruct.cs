using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Матрица аффинного преобразования: перенос (начало системы координат, в метрах) и три оси.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct TransformationMatrixStruct : IEquatable<TransformationMatrixStruct>
{
    private readonly Vector3 _xAxis;
    private readonly Vector3 _yAxis;
    private readonly Vector3 _zAxis;

    public TransformationMatrixStruct(in Position3D translation, in Vector3 xAxis, in Vector3 yAxis, in Vector3 zAxis)
    {
        Translation = translation;
        _xAxis = xAxis;
        _yAxis = yAxis;
        _zAxis = zAxis;
    }

    /// <summary>
    /// Перенос: начало преобразованной системы координат.
    /// </summary>
    public Position3D Translation { get; }

    /// <summary>
    /// Ось X преобразованной системы координат.
    /// </summary>
    public Vector3 XAxis() => _xAxis;

    /// <summary>
    /// Ось Y преобразованной системы координат.
    /// </summary>
    public Vector3 YAxis() => _yAxis;

    /// <summary>
    /// Ось Z преобразованной системы координат.
    /// </summary>
    public Vector3 ZAxis() => _zAxis;

    public bool Equals(TransformationMatrixStruct other) =>
        Translation.Equals(other.Translation) && _xAxis.Equals(other._xAxis) && _yAxis.Equals(other._yAxis) && _zAxis.Equals(other._zAxis);

    public override bool Equals(object? obj) => obj is TransformationMatrixStruct other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Translation, _xAxis, _yAxis, _zAxis);

    /// <summary>
    /// Та же матрица в виде класса <see cref="TransformationMatrix"/> и обратно.
    /// </summary>
    public static implicit operator TransformationMatrix(TransformationMatrixStruct matrix) =>
        new(matrix.Translation, matrix._xAxis, matrix._yAxis, matrix._zAxis);

    public static implicit operator TransformationMatrixStruct(TransformationMatrix matrix) =>
        new(matrix.Translation, matrix.XAxis, matrix.YAxis, matrix.ZAxis);
}
