using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;

/// <summary>
/// What a double click on a view item of the tree does.
/// </summary>
public interface IConcurrentViewItemClickHandler
{
    /// <summary>
    /// Acts on the double clicked view item.
    /// </summary>
    void Execute(ViewItem viewItem);
}
