/*
 * A tree item that stands for an empty group: it takes its name from the base class but has no
 * parent, no children to check, no errors and no moves. Every query returns the negative answer,
 * and the move and check methods do nothing. GetParentOrThrow always throws, so callers that need
 * a parent must use TryGetParent first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.TableView.Visualization.TreeItems
{
    internal sealed class EmptyTableViewTreeItem : FilteringTreeListBoxItem<FilteringTreeViewItemNode>, ITableViewGroupTreeItem
    {
        public EmptyTableViewTreeItem(string name)
            : base(name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        }

        public string Error => string.Empty;

        public bool TryGetParent([MaybeNullWhen(false)] out ITemplateConfigurationTreeViewItem parent)
        {
            parent = null;

            return false;
        }

        public TParent GetParentOrThrow<TParent>()
            where TParent : ITemplateConfigurationTreeViewItem
        {
            // Thrown for every TParent, because TryGetParent never finds a parent.
            throw new InvalidOperationException("An empty tree item has no parent.");
        }

        public bool CanMoveUp(ITemplateConfigurationTreeViewMovableItem childToMove) => false;

        public void MoveUp(ITemplateConfigurationTreeViewMovableItem childToMove)
        {
        }

        public bool CanMoveDown(ITemplateConfigurationTreeViewMovableItem childToMove) => false;

        public void MoveDown(ITemplateConfigurationTreeViewMovableItem childToMove)
        {
        }

        public void CheckForOwnErrors()
        {
        }

        public void CheckForChildrenErrors()
        {
        }

        public IEnumerable<ICheckableForErrorsTemplateConfigurationTreeViewItem> GetCheckableItems()
        {
            // An iterator containing only yield break gives an empty sequence, not null.
            yield break;
        }

        public bool HasError => false;
    }
}
