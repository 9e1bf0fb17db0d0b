namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Матрица трансформации 4×4 элемента пространства (по строкам).
    /// </summary>
    public interface ISpaceItemMatrix3d
    {
        /// <summary>
        /// Элемент матрицы в строке <paramref name="row"/> и столбце <paramref name="column"/>
        /// </summary>
        double this[int row, int column] { get; }
    }
}
