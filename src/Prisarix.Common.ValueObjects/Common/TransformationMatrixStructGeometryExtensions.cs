using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Применение и обращение <see cref="TransformationMatrixStruct"/>.
/// </summary>
public static class TransformationMatrixStructGeometryExtensions
{
    /// <summary>
    /// Переводит точку из системы координат матрицы: перенос плюс координаты точки вдоль осей.
    /// </summary>
    public static Position3D Transform(this in TransformationMatrixStruct matrix, in Position3D position)
    {
        var x = ValueObjectsAccess.Meter.ValueInMeter(position.X);
        var y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
        var z = ValueObjectsAccess.Meter.ValueInMeter(position.Z);
        var xAxis = matrix.XAxis();
        var yAxis = matrix.YAxis();
        var zAxis = matrix.ZAxis();

        return new Position3D(
            matrix.Translation.X + ValueObjectsAccess.Meter.FromMeter(x * xAxis.X + y * yAxis.X + z * zAxis.X),
            matrix.Translation.Y + ValueObjectsAccess.Meter.FromMeter(x * xAxis.Y + y * yAxis.Y + z * zAxis.Y),
            matrix.Translation.Z + ValueObjectsAccess.Meter.FromMeter(x * xAxis.Z + y * yAxis.Z + z * zAxis.Z));
    }

    /// <summary>
    /// Та же матрица с переносом <paramref name="translation"/>.
    /// </summary>
    public static TransformationMatrixStruct WithTranslation(this in TransformationMatrixStruct matrix, in Position3D translation) =>
        new(translation, matrix.XAxis(), matrix.YAxis(), matrix.ZAxis());

    /// <summary>
    /// Та же матрица без переноса: только поворот осей.
    /// </summary>
    public static TransformationMatrixStruct WithoutTranslation(this in TransformationMatrixStruct matrix) =>
        matrix.WithTranslation(Position3D.Zero);

    /// <summary>
    /// Та же система координат, повёрнутая вокруг <paramref name="axis"/> на <paramref name="angle"/>, как
    /// <see cref="TransformationMatrix.RotateCoordinateSystem"/>.
    /// </summary>
    public static TransformationMatrixStruct RotateCoordinateSystem(this in TransformationMatrixStruct matrix, in Vector3 axis, Angle angle) =>
        ((TransformationMatrix)matrix).RotateCoordinateSystem(axis, angle);

    /// <summary>
    /// Обратное преобразование; для вырожденной матрицы (оси в одной плоскости) бросает
    /// <see cref="InvalidOperationException"/>.
    /// </summary>
    public static TransformationMatrixStruct Inverse(this in TransformationMatrixStruct matrix)
    {
        var xAxis = matrix.XAxis();
        var yAxis = matrix.YAxis();
        var zAxis = matrix.ZAxis();
        // Rows of the inverse are the cross products of the axes divided by the determinant.
        var row0 = yAxis.CrossProduct(zAxis);
        var row1 = zAxis.CrossProduct(xAxis);
        var row2 = xAxis.CrossProduct(yAxis);
        var determinant = xAxis.DotProduct(row0);
        if (determinant == 0)
        {
            throw new InvalidOperationException("A degenerate transformation matrix cannot be inverted.");
        }

        var inverse = new TransformationMatrixStruct(
            Position3D.Zero,
            new Vector3(row0.X / determinant, row1.X / determinant, row2.X / determinant),
            new Vector3(row0.Y / determinant, row1.Y / determinant, row2.Y / determinant),
            new Vector3(row0.Z / determinant, row1.Z / determinant, row2.Z / determinant));
        var translation = inverse.Transform(matrix.Translation);

        return new TransformationMatrixStruct(
            new Position3D(-translation.X, -translation.Y, -translation.Z),
            inverse.XAxis(),
            inverse.YAxis(),
            inverse.ZAxis());
    }
}
