using System.Windows.Automation.Peers;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

/// <summary>
/// Exposes a data item of a <see cref="MultiSelectTreeView"/> to UI Automation; its container's peer answers for it.
/// </summary>
public sealed class MultiSelectTreeViewItemDataAutomationPeer : ItemAutomationPeer
{
	/// <summary>
	/// Initializes a new instance of the <see cref="MultiSelectTreeViewItemDataAutomationPeer"/> class.
	/// </summary>
	/// <param name="item">The data item.</param>
	/// <param name="parent">The peer of the tree or item that holds the data item.</param>
	public MultiSelectTreeViewItemDataAutomationPeer(object item, ItemsControlAutomationPeer parent)
		: base(item, parent)
	{
		Guard.ThrowIf.Argument.IsNull(item);
		Guard.ThrowIf.Argument.IsNull(parent);
	}

	/// <inheritdoc/>
	protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.TreeItem;

	/// <inheritdoc/>
	protected override string GetClassNameCore() => nameof(MultiSelectTreeViewItem);
}
