/*
 * Contract for a node of the template configuration tree. It combines filtering-node behaviour,
 * error reporting and error checking, adds typed or optional access to the node's parent, and lets
 * a parent answer and perform up or down moves of a movable child.
 */
using Eldeza.Windows.Input.TreeViewItem;

using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TemplateConfigurationTreeView;

public interface ITemplateConfigurationTreeViewItem
	: IFilteringTreeViewItemNode<FilteringTreeViewItemNode>, IErrorProvider, ICheckableForErrorsTemplateConfigurationTreeViewItem
{
	TParent GetParentOrThrow<TParent>()
		where TParent : ITemplateConfigurationTreeViewItem;

	bool TryGetParent([MaybeNullWhen(false)] out ITemplateConfigurationTreeViewItem parent);

	bool CanMoveUp(ITemplateConfigurationTreeViewMovableItem childToMove);

	void MoveUp(ITemplateConfigurationTreeViewMovableItem childToMove);

	bool CanMoveDown(ITemplateConfigurationTreeViewMovableItem childToMove);

	void MoveDown(ITemplateConfigurationTreeViewMovableItem childToMove);
}
