/*
 * Shared base for group nodes in the table-view tree, owning the reflection item and the list of
 * filters. Its base children follow a fixed layout: the reflection item at index 0, then the
 * filters in _filters order, then the subclass's inner groups. Filters are kept both in _filters,
 * exposed as Filters, and among the base children, and each add or remove touches both. IsDefault
 * combines this state with the subclass's InnerGroups and the reflection item's own IsDefault.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Collections.Generic;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems;

internal abstract class TableViewGroupTreeItemBase : TemplateConfigurationTreeViewItemBase<FilteringTreeViewItemNode>, ITableViewGroupTreeItem
{
    /// <summary>
    /// Filters in display order; entry i sits at base child index i + 1.
    /// </summary>
    private readonly List<TableViewFilterTreeItem> _filters = new List<TableViewFilterTreeItem>();

    protected TableViewGroupTreeItemBase(IConcurrentTreeItemValidator validator, string name, InstanceId id, ITableViewTreeItem parent, ConstantList<InstanceId> initialColumnsOrder, bool allowCounterSettingMethod)
        : base(name, parent)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsStructNotInitialized(initialColumnsOrder.IsValid, nameof(initialColumnsOrder));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

        Parent = parent;
        Id = id;

        // The sorting order is built from the initial column order and bound to this node before
        // it is handed to the reflection item.
        ColumnsSortingOrderOfTreeItem columnsSortingOrderOfTreeItem = new ColumnsSortingOrderOfTreeItem(initialColumnsOrder, this);
        ReflectionItem = new TableViewGroupReflectionTreeItem(this, validator, columnsSortingOrderOfTreeItem, allowCounterSettingMethod);
        // The reflection item is added in the constructor, before any filter or group exists, so
        // it comes first; the index arithmetic in AddFilter and AddInnerGroup relies on this.
        base.AddItem(ReflectionItem);
    }

    public ITemplateConfigurationTreeViewItem Parent { get; }

    public InstanceId Id { get; }

    public ReadOnlyList<TableViewFilterTreeItem> Filters
    {
        get
        {
            return _filters;
        }
    }

    public abstract ReadOnlyList<TableViewConsiderableGroupTreeItem> InnerGroups { get; }

    public TableViewGroupReflectionTreeItem ReflectionItem { get; }

    public void AddFilter(TableViewFilterTreeItem filter)
    {
        Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));

        _filters.Add(filter);
        // After Add the new filter's index in _filters is Count - 1, which in the base list becomes
        // Count, just after the previous filters and before any inner groups, because the reflection
        // item shifts everything by one. With 1 existing filter the new one goes to base index 2.
        base.Insert(_filters.Count, filter);
    }

    public void RemoveFilter(TableViewFilterTreeItem filter)
    {
        Guard.ThrowIf.Argument.IsNull(filter, nameof(filter));

        _filters.Remove(filter);
        base.Remove(filter);
    }

    public void RemoveAllFilters()
    {
        // Removing from the base list while iterating _filters is fine because _filters is cleared
        // only after the loop ends.
        foreach (TableViewFilterTreeItem filter in _filters)
        {
            base.Remove(filter);
        }

        _filters.Clear();
    }

    public bool IsDefault()
    {
        // A group counts as default only with no filters, no inner groups and a reflection item in
        // its default state. A content-control group has no inner groups, so only the other two
        // checks decide for it.
        return Filters.IsEmpty && InnerGroups.IsEmpty && ReflectionItem.IsDefault();
    }
}
