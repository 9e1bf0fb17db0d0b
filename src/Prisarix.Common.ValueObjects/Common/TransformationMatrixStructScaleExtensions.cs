namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Масштабирование <see cref="TransformationMatrixStruct"/>.
/// </summary>
public static class TransformationMatrixStructScaleExtensions
{
    /// <summary>
    /// Та же матрица, перед которой точки масштабируются в <paramref name="factor"/> раз: оси умножаются на него,
    /// перенос остаётся.
    /// </summary>
    public static TransformationMatrixStruct Scale(this in TransformationMatrixStruct matrix, double factor)
    {
        var x = matrix.XAxis();
        var y = matrix.YAxis();
        var z = matrix.ZAxis();
        return new TransformationMatrixStruct(matrix.Translation,
            new Vector3(x.X * factor, x.Y * factor, x.Z * factor),
            new Vector3(y.X * factor, y.Y * factor, y.Z * factor),
            new Vector3(z.X * factor, z.Y * factor, z.Z * factor));
    }
}
