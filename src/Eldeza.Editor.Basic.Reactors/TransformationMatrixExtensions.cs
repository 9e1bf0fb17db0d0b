/*
 * Checks whether a transformation matrix forms an orthonormal, positively oriented basis. Its
 * determinant must be close to 1 and each of its three axes must have a length close to 1, all
 * compared with a tolerance.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.Editor.Basic.Reactors
{
    internal static class TransformationMatrixExtensions
    {
        private const int OrthonormalWithPositiveOrientedBasisDeterminant = 1;
        private const int NormalizedVectorLength = 1;

        public static bool IsOrthonormalPositiveBasis(this TransformationMatrix matrix)
        {
            Guard.ThrowIf.Argument.IsNull(matrix);

            // The class overload converts to the struct and reuses the struct check.
            var aux = (TransformationMatrixStruct)matrix;

            return IsOrthonormalPositiveBasis(in aux);
        }

        public static bool IsOrthonormalPositiveBasis(this in TransformationMatrixStruct matrix) {
            // A mirror gives determinant -1 and a uniform scale of 2 gives 8; both are rejected
            // here before any length is computed.
            if (!matrix.Determinant.EqualsWithEpsilon(OrthonormalWithPositiveOrientedBasisDeterminant)) {
                return false;
            }

            double xLength = matrix.XAxis().Length();
            double yLength = matrix.YAxis().Length();
            double zLength = matrix.ZAxis().Length();

            // Unit lengths together with determinant 1 also force the axes to be perpendicular,
            // because three unit vectors reach determinant 1 only when they are mutually
            // orthogonal.
            return xLength.EqualsWithEpsilon(NormalizedVectorLength) 
                   && yLength.EqualsWithEpsilon(NormalizedVectorLength) 
                   && zLength.EqualsWithEpsilon(NormalizedVectorLength);
        }
    }
}
