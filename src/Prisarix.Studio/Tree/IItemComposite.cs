namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Элемент дерева с дочерними элементами.
    /// </summary>
    public interface IItemComposite : IItem
    {
        /// <summary>
        /// Дочерние элементы
        /// </summary>
        IItemCollection<IItem> Children { get; }
    }
}
