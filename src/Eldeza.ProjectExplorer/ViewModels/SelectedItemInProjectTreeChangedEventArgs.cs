/*
 * Event data holding the non-null tree list box item that became selected in the project tree.
 */
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.ViewModels;

public sealed class SelectedItemInProjectTreeChangedEventArgs
{
	public SelectedItemInProjectTreeChangedEventArgs(ITreeListBoxItem item)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		Item = item;
	}

	public ITreeListBoxItem Item { get; }
}
