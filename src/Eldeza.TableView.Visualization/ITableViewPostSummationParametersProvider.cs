using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Eldeza.TableView.Visualization.TreeItems;

namespace Eldeza.TableView.Visualization;

/// <summary>
/// Asks the user for a column reflection's post-summation mask, starting from the given one; false when the user
/// cancels.
/// </summary>
public interface ITableViewPostSummationParametersProvider
{
    bool TryProvide(Window? ownerWindow, ITableViewTreeItem selectedTreeItem, TableViewPostSummationMask initialMask,
        [MaybeNullWhen(false)] out TableViewPostSummationMask newMask);
}
