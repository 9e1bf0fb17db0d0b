namespace Eldeza.Windows.Input.TreeViewItem.Filtering;

/// <summary>
/// What a filter makes of a tree node.
/// </summary>
public enum PreFiltrationResult
{
    Hidden,

    /// <summary>
    /// Shown for a matching descendant.
    /// </summary>
    Visible,

    /// <summary>
    /// Matching itself: shown with its whole subtree.
    /// </summary>
    VisibleWithAllChildren
}
