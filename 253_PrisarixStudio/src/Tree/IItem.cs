namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Элемент дерева.
    /// </summary>
    public interface IItem
    {
    }
}
