namespace Eldeza.Windows.Input.TreeViewItem
{
    /// <summary>
    /// Filters a tree by the text a user types.
    /// </summary>
    public interface IFilterProvider
    {
        string Filter { get; set; }
    }
}
