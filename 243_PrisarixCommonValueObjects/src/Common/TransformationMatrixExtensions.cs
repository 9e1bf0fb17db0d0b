namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// The struct's geometry for the matrix class.
/// </summary>
public static class TransformationMatrixExtensions
{
    /// <summary>
    /// The inverse transformation, as <see cref="TransformationMatrixStructGeometryExtensions.Inverse"/> gives it.
    /// </summary>
    public static TransformationMatrix Inverse(this TransformationMatrix matrix)
    {
        Guard.ThrowIf.Argument.IsNull(matrix);

        return matrix.AsStruct().Inverse();
    }
}
