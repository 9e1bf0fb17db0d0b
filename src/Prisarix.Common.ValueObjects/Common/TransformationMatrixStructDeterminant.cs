namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// The determinant of a matrix's axes: 1 for a rotation, -1 for a mirroring, the cube of the scale
/// for a uniform scaling, 0 for a degenerate matrix.
/// </summary>
public static class TransformationMatrixStructDeterminant
{
    extension(in TransformationMatrixStruct matrix)
    {
        /// <summary>
        /// The triple product X · (Y × Z) of the axes.
        /// </summary>
        public double Determinant
        {
            get
            {
                var yz = matrix.YAxis().CrossProduct(matrix.ZAxis());
                return matrix.XAxis().DotProduct(yz);
            }
        }
    }
}
