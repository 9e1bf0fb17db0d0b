namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Вращение <see cref="TransformationMatrixStruct"/>.
/// </summary>
public static class TransformationMatrixStructRotationExtensions
{
    /// <summary>
    /// Та же матрица без вращения: перенос и масштаб каждой оси остаются, оси ложатся на оси мира.
    /// </summary>
    public static TransformationMatrixStruct WithoutRotation(this in TransformationMatrixStruct matrix) =>
        new(matrix.Translation,
            new Vector3(matrix.XAxis().Length(), 0, 0),
            new Vector3(0, matrix.YAxis().Length(), 0),
            new Vector3(0, 0, matrix.ZAxis().Length()));
}
