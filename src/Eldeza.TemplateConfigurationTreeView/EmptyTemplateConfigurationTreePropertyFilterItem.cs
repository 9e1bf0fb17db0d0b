/*
 * Null-object tree property filter item with an empty header and no parent, children, property
 * data or errors. Every query returns false or an empty result. The move and error-check methods
 * do nothing. GetParentOrThrow throws for any type, so code that may meet this item has to use
 * TryGetParent instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.TemplateConfigurationTreeView;

public sealed class EmptyTemplateConfigurationTreePropertyFilterItem :
    FilteringTreeListBoxItem<FilteringTreeViewItemNode>,
    ITemplateConfigurationTreeViewPropertyFilterItem
{
    /// <summary>
    /// The empty string is passed to the FilteringTreeListBoxItem base constructor.
    /// </summary>
    public EmptyTemplateConfigurationTreePropertyFilterItem() : base(string.Empty)
    {
    }

    public bool IsLinkedObjectProperty
    {
        get { return false; }
    }

    public string Error
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// Throws for every TParent, unlike TryGetParent, which reports the missing parent through its
    /// false result.
    /// </summary>
    public TParent GetParentOrThrow<TParent>() where TParent : ITemplateConfigurationTreeViewItem
    {
        throw new InvalidOperationException("Empty item has no parent");
    }

    public bool TryGetParent([MaybeNullWhen(false)] out ITemplateConfigurationTreeViewItem parent)
    {
        parent = default;
        return false;
    }

    public bool CanMoveUp(ITemplateConfigurationTreeViewMovableItem childToMove)
    {
        return false;
    }

    public void MoveUp(ITemplateConfigurationTreeViewMovableItem childToMove)
    {
    }

    public bool CanMoveDown(ITemplateConfigurationTreeViewMovableItem childToMove)
    {
        return false;
    }

    public void MoveDown(ITemplateConfigurationTreeViewMovableItem childToMove)
    {
    }

    /// <summary>
    /// Always reports that there is no property data, leaving the out value null.
    /// </summary>
    public bool TryGetPropertyData([MaybeNullWhen(false)] out IPropertyData propertyData)
    {
        propertyData = null;
        return false;
    }

    public void CheckForOwnErrors()
    {
    }

    public void CheckForChildrenErrors()
    {
    }

    /// <summary>
    /// An empty sequence, so an error traversal that reaches this item finds nothing to check.
    /// </summary>
    public IEnumerable<ICheckableForErrorsTemplateConfigurationTreeViewItem> GetCheckableItems()
    {
        return Array.Empty<ICheckableForErrorsTemplateConfigurationTreeViewItem>();
    }

    public bool HasError => false;
}
