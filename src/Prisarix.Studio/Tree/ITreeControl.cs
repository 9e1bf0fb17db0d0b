namespace Prisarix.Studio.Tree
{
    /// <summary>
    /// Дерево элементов на экране.
    /// </summary>
    public interface ITreeControl
    {
        /// <summary>
        /// Выбранный элемент дерева
        /// </summary>
        object? SelectedItem { get; set; }
    }
}
