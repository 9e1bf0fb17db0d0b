namespace Eldeza.Windows.Input.TreeViewItem
{
    /// <summary>
    /// A tree item that can be hidden whatever a filter says.
    /// </summary>
    public interface IVisibilityProvider
    {
        bool IsVisible { get; }
    }
}
