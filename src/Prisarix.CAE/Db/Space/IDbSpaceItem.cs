namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Часть пространства размещения устройства со своей трансформацией.
    /// </summary>
    public interface IDbSpaceItem
    {
        /// <summary>
        /// Трансформация части
        /// </summary>
        ISpaceItemMatrix3d Transformation { get; }
    }
}
