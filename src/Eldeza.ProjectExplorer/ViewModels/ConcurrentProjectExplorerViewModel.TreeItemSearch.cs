using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.ViewModels;

internal sealed partial class ConcurrentProjectExplorerViewModel
{
	/// <summary>
	/// The tree item of the remembered selection: the id is a product's or a view's, so the
	/// product (model or documentation project) is looked for first, then the view.
	/// </summary>
	private bool TryGetTreeItemByInstanceId(InstanceId instanceId, [MaybeNullWhen(false)] out ITreeListBoxItem treeItem)
	{
		if (TryGetProductTreeItem(new ProductId(instanceId), out treeItem))
		{
			return true;
		}

		if (TryGetModelWithViewByViewId(new ViewId(instanceId), out _, out ViewItem viewItem))
		{
			treeItem = viewItem;
			return true;
		}

		treeItem = null;
		return false;
	}
}
