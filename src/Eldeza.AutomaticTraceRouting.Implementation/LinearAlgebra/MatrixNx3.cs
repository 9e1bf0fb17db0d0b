/*
 * Wraps a MathNet matrix with exactly three columns and at least one row, and multiplies it by a
 * 3D vector. Matrix3xN.PseudoInverse produces this shape.
 */
using JetBrains.Annotations;
using MathNet.Numerics.LinearAlgebra;
using Prisarix.Common.ValueObjects.Common;


namespace Eldeza.AutomaticTraceRouting.Implementation.LinearAlgebra
{
  internal readonly struct MatrixNx3
  {
    private const int ColumnsCount = 3;
    private readonly Matrix<double> _matrix;
    /// <summary>
    /// Checks for null first, then enforces three columns and at least one row.
    /// </summary>
    public MatrixNx3([NotNull] Matrix<double> matrix)
    {
        Guard.ThrowIf.Argument.IsNull(matrix);
        Guard.ThrowIf.Invariant.Failed(matrix.ColumnCount == ColumnsCount, $"{nameof(matrix)}.{nameof(matrix.ColumnCount)} must be {ColumnsCount}");
        Guard.ThrowIf.Invariant.Failed(matrix.RowCount > 0, $"{nameof(matrix)}.{nameof(matrix.RowCount)} must be greater than zero");
        _matrix = matrix;
    }
    public int RowsCount => _matrix.RowCount;
    public double this[int row, int col] => _matrix[row, col];
    /// <summary>
    /// Entry i of the result is row i dotted with the vector. For row (1,0,2) and vector (3,4,5),
    /// the entry is 3 + 0 + 10 = 13.
    /// </summary>
    public static double[] operator *(MatrixNx3 matrix, in Vector3 vector)
    {
      double[] result = new double[matrix.RowsCount];
      for (int i = 0; i < matrix.RowsCount; i++)
      {
        result[i] = matrix[i, 0] * vector.X + matrix[i, 1] * vector.Y + matrix[i, 2] * vector.Z;
      }
      return result;
    }
  }
}
