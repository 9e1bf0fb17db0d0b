namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Общие значения <see cref="TransformationMatrixStruct"/>.
/// </summary>
public static class TransformationMatrixStructExtensions
{
    private static readonly TransformationMatrixStruct IdentityMatrix =
        new(Position3D.Zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));

    extension(TransformationMatrixStruct)
    {
        /// <summary>
        /// Тождественное преобразование: без переноса, оси совпадают с мировыми.
        /// </summary>
        public static TransformationMatrixStruct Identity => IdentityMatrix;
    }

    /// <summary>
    /// Та же матрица в виде структуры.
    /// </summary>
    public static TransformationMatrixStruct AsStruct(this TransformationMatrix matrix) => matrix;
}
