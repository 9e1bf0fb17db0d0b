using System.Linq;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Eldeza.WPF.Controls.MultiSelectTreeView;

/// <summary>
/// Exposes <see cref="MultiSelectTreeView"/> to UI Automation, with its multi selection as the selection.
/// </summary>
public sealed class MultiSelectTreeViewAutomationPeer : TreeViewAutomationPeer, ISelectionProvider
{
	/// <summary>
	/// Initializes a new instance of the <see cref="MultiSelectTreeViewAutomationPeer"/> class.
	/// </summary>
	public MultiSelectTreeViewAutomationPeer(MultiSelectTreeView owner)
		: base(owner)
	{
		Guard.ThrowIf.Argument.IsNull(owner);
	}

	/// <inheritdoc/>
	public bool CanSelectMultiple => ((MultiSelectTreeView)Owner).SelectionMode == SelectionMode.Multiple;

	/// <inheritdoc/>
	public bool IsSelectionRequired => false;

	/// <summary>
	/// The providers of the selected items that have a container.
	/// </summary>
	public IRawElementProviderSimple[] GetSelection()
	{
		var treeView = (MultiSelectTreeView)Owner;
		return treeView.SelectedItems
			.Select(item => treeView.TryGetTreeViewItem(item, out var container) ? FromElement(container) ?? CreatePeerForElement(container) : null)
			.Where(peer => peer != null)
			.Select(peer => ProviderFromPeer(peer!))
			.ToArray();
	}

	/// <inheritdoc/>
	public override object GetPattern(PatternInterface patternInterface) =>
		patternInterface == PatternInterface.Selection ? this : base.GetPattern(patternInterface);

	/// <inheritdoc/>
	protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
	{
		Guard.ThrowIf.Argument.IsNull(item);
		return new MultiSelectTreeViewItemDataAutomationPeer(item, this);
	}
}
