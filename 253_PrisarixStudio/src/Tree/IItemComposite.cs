namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Элемент дерева с дочерними элементами.
    /// </summary>
    public interface IItemComposite
    {
    }
}
