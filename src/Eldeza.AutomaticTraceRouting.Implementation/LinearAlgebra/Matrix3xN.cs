/*
 * Wraps a MathNet matrix with exactly three rows and at least one column, holding one 3D vector
 * per column. Each component is snapped to zero with tolerance 1e-05 when stored, both at
 * construction and when a column is appended. Near-zero noise therefore does not raise the rank
 * that ComputeRank reports. The rank, the pseudo-inverse as an N×3 matrix and a widened copy are
 * the operations that linear system code uses on it.
 */
using JetBrains.Annotations;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using static Eldeza.Utils.DoubleUtils;


namespace Eldeza.AutomaticTraceRouting.Implementation.LinearAlgebra
{
  internal readonly struct Matrix3xN
  {
    private const int RowsCount = 3;
    private readonly Matrix<double> _matrix;
    /// <summary>
    /// Every instance passes through this constructor, so every instance has three rows and at
    /// least one column. An empty vector list therefore fails the column invariant.
    /// </summary>
    private Matrix3xN([NotNull] Matrix<double> matrix)
    {
      Guard.ThrowIf.Invariant.Failed(matrix.RowCount == RowsCount, $"{nameof(matrix)}.{nameof(matrix.RowCount)} must be {RowsCount}");
      Guard.ThrowIf.Invariant.Failed(matrix.ColumnCount > 0, $"{nameof(matrix)}.{nameof(matrix.ColumnCount)} must be greater than zero");
      _matrix = matrix;
    }
    public Matrix3xN(ConstantList<Vector3> vectorsByColumns)
      : this(ConstructMatrix(vectorsByColumns))
    {
      Guard.ThrowIf.Argument.IsStructNotInitialized(vectorsByColumns.IsValid, nameof(vectorsByColumns));
    }
    private static Matrix<double> ConstructMatrix(ConstantList<Vector3> vectorsByColumns)
    {
      // Column index equals the list index, so the vector at position i becomes column i.
      DenseMatrix matrix = new DenseMatrix(RowsCount, vectorsByColumns.Count);
      for (int columnIndex = 0; columnIndex < vectorsByColumns.Count; columnIndex++)
      {
        Vector3 vector = vectorsByColumns[columnIndex];
        matrix[0, columnIndex] = vector.X.SnapToZeroIfSmall(1e-05);
        matrix[1, columnIndex] = vector.Y.SnapToZeroIfSmall(1e-05);
        matrix[2, columnIndex] = vector.Z.SnapToZeroIfSmall(1e-05);
      }
      return matrix;
    }
    public int ColumnsCount => _matrix.ColumnCount;
    public double this[int row, int col] => _matrix[row, col];
    public int ComputeRank()
    {
      // Svd(false) computes only the singular values and skips the singular vectors, which the
      // rank count does not need.
      Vector<double> singularValues = _matrix.Svd(false).S;
      int rank = 0;
      foreach (double singularValue in singularValues)
      {
        // A singular value counts only when it is greater than zero by more than the tolerance.
        // For columns (1,0,0) and (2,0,0), the singular values are √5 and 0, so the rank is 1.
        if (singularValue.Greater(0.0, 1e-05))
          rank++;
      }
      return rank;
    }
    public MatrixNx3 PseudoInverse()
    {
      // The pseudo-inverse of a 3×N matrix is N×3, which fits the MatrixNx3 invariants.
      Matrix<double> pseudoInverseMatrix = _matrix.PseudoInverse();
      return new MatrixNx3(pseudoInverseMatrix);
    }
    /// <summary>
    /// Returns a new 3×(N+1) matrix. The existing columns are copied in and the new vector is
    /// placed in the last column, so this instance is left unchanged.
    /// </summary>
    public Matrix3xN AppendColumn(in Vector3 columnVector)
    {
      DenseMatrix newMatrix = new DenseMatrix(RowsCount, ColumnsCount + 1);
      newMatrix.SetSubMatrix(0, 0, _matrix);
      newMatrix[0, ColumnsCount] = columnVector.X.SnapToZeroIfSmall(1e-05);
      newMatrix[1, ColumnsCount] = columnVector.Y.SnapToZeroIfSmall(1e-05);
      newMatrix[2, ColumnsCount] = columnVector.Z.SnapToZeroIfSmall(1e-05);
      return new Matrix3xN(newMatrix);
    }
  }
}
