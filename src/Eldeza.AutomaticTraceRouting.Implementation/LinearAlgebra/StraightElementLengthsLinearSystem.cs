/*
 * Classifies the straight element lengths system, whose coefficient columns are element directions
 * and whose right side is the target displacement. The classification compares the rank of the
 * coefficient matrix with the rank of that matrix extended by the right side.
 */
using Eldeza.Geometry;
using Eldeza.Utils;
using Prisarix.Common.ValueObjects.Common;
using static Eldeza.Utils.DoubleUtils;
using MathNet.Numerics.LinearAlgebra.Double;


namespace Eldeza.AutomaticTraceRouting.Implementation.LinearAlgebra
{
  internal readonly partial struct StraightElementLengthsLinearSystem
  {
    public Matrix3xN ElementDirectionsByColumns { get; }
    public Vector3 TargetDisplacement { get; }
    public NumberOfLinearSystemSolutions NumberOfSolutions { get; }
    public int ElementsCount => ElementDirectionsByColumns.ColumnsCount;
    /// <summary>
    /// Uses the same 1e-05 snapping tolerance as Matrix3xN.
    /// </summary>
    private static Vector3 SnapComponentsToZeroIfSmall(in Vector3 vector)
    {
      return new Vector3(vector.X.SnapToZeroIfSmall(1e-05), vector.Y.SnapToZeroIfSmall(1e-05),
        vector.Z.SnapToZeroIfSmall(1e-05));
    }
    private static NumberOfLinearSystemSolutions GetNumberOfLinearSystemSolutions(Matrix3xN matrix, in Vector3 rightSideVector)
    {
      int matrixRank = matrix.ComputeRank();
      // The right side is normalized before it is appended, so the rank tolerance is judged on a
      // unit column whatever the displacement's size.
      Vector3 normalizedRightSideVector = Vector3Extensions.NormalizeIfNotZero(in rightSideVector);
      int extendedMatrixRank = matrix.AppendColumn(in normalizedRightSideVector).ComputeRank();
      // With directions (1,0,0) and (0,1,0), target (0,0,5) gives ranks 2 and 3, so there is no
      // solution. Target (3,4,0) keeps the rank at 2.
      if (matrixRank < extendedMatrixRank)
        return NumberOfLinearSystemSolutions.Zero;
      Guard.ThrowIf.Invariant.Failed(matrixRank == extendedMatrixRank, $"{nameof(matrixRank)} == {nameof(extendedMatrixRank)}");
      // Equal ranks below the column count leave free lengths; for the two-column example above,
      // the solution is unique.
      if (matrixRank != matrix.ColumnsCount)
        return NumberOfLinearSystemSolutions.Infinity;
      return NumberOfLinearSystemSolutions.One;
    }
  }
}
