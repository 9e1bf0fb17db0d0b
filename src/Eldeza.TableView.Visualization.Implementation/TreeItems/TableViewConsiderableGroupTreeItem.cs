/*
 * A configurable group node in the table-view tree that can nest further groups of its own type,
 * be renamed, and reorder its nested groups. Each nested group is tracked twice: in _innerGroups,
 * which InnerGroups exposes, and among the base node's children, where it sits after the
 * reflection item and the filters. Every add, remove and move updates both lists in the same order
 * so that they stay aligned. Adding refuses a group when HasCycle reports a cycle for its Id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.ModelsRepository.BasicData.Resources;
using Prisarix.Extensions;
using System.Drawing;
using Strings = Eldeza.ModelsRepository.BasicData.Resources.Strings;

namespace Eldeza.TableView.Visualization.Implementation.TreeItems;

internal sealed partial class TableViewConsiderableGroupTreeItem : TableViewGroupTreeItemBase, ITableViewConsiderableGroupTreeItem
{
    /// <summary>
    /// Backing value for GroupName; the displayed Name is rebuilt from it each time it is set.
    /// </summary>
    private string _name;
    /// <summary>
    /// Nested groups in display order; entry i sits in the base children at 1 + Filters.Count + i,
    /// after the reflection item and the filters.
    /// </summary>
    private readonly List<TableViewConsiderableGroupTreeItem> _innerGroups = new List<TableViewConsiderableGroupTreeItem>();

    /// <summary>
    /// Passes true as the base's counter-setting flag, where the content-control group passes
    /// false.
    /// </summary>
    public TableViewConsiderableGroupTreeItem(IConcurrentTreeItemValidator validator, string name, InstanceId id, ITableViewTreeItem parent, ConstantList<InstanceId> initialColumnsOrder)
        : base(validator, name, id, parent, initialColumnsOrder, true)
    {
        Guard.ThrowIf.Argument.IsNull(validator, nameof(validator));
        Guard.ThrowIf.Argument.IsStructNotInitialized(initialColumnsOrder.IsValid, nameof(initialColumnsOrder));
        Guard.ThrowIf.Argument.IsNull(name, nameof(name));
        Guard.ThrowIf.Argument.IsNull(parent, nameof(parent));

        _name = name;
    }

    [NameFromResourceInPropertyPage(nameof(Strings.GroupOfElementsName), typeof(Strings))]
    [CategoryFromResourceInPropertyPage(nameof(Strings.Name), typeof(Strings))]
    [ClarificationFromResourceInPropertyPage(nameof(Strings.GroupOfElementsNameDescription), typeof(Strings))]
    public string GroupName
    {
        get
        {
            return _name;
        }
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            _name = value;
            OnPropertyChanged(nameof(GroupName));
            // Name is the base node's formatted label, so the tree text matches GroupName once the
            // change notification has been raised.
            base.Name = new FormattedText(_name);
        }
    }

    public override Bitmap Icon
    {
        get
        {
            // A group directly under a non-group parent gets Images.Group; a group nested inside
            // another considerable group gets Images.Subgroup.
            return Parent is TableViewConsiderableGroupTreeItem ?
                Images.Subgroup :
                Images.Group;
        }
    }

    public override ReadOnlyList<TableViewConsiderableGroupTreeItem> InnerGroups
    {
        get
        {
            return _innerGroups;
        }
    }

    public void AddInnerGroup(TableViewConsiderableGroupTreeItem innerGroup)
    {
        Guard.ThrowIf.Argument.IsNull(innerGroup, nameof(innerGroup));

        // The check runs before either list changes, so a rejected group leaves both lists
        // untouched.
        if (HasCycle(innerGroup.Id, this))
        {
            throw new ArgumentException("Сyclic dependency detected");
        }

        _innerGroups.Add(innerGroup);
        // After the add, the new group's base index is 1 + Filters.Count + (_innerGroups.Count -
        // 1), which reduces to this sum. With 2 filters and 1 earlier group it lands at 4: the
        // reflection item at 0, filters at 1-2, the earlier group at 3.
        base.Insert(Filters.Count + _innerGroups.Count, innerGroup);
    }

    public void RemoveInnerGroup(TableViewConsiderableGroupTreeItem innerGroup)
    {
        Guard.ThrowIf.Argument.IsNull(innerGroup, nameof(innerGroup));

        _innerGroups.Remove(innerGroup);
        base.Remove(innerGroup);
    }

    public void UpInnerGroup(TableViewConsiderableGroupTreeItem innerGroup)
    {
        Guard.ThrowIf.Argument.IsNull(innerGroup, nameof(innerGroup));

        int innerGroupIndex = _innerGroups.IndexOf(innerGroup);
        Guard.ThrowIf.Invariant.Failed(innerGroupIndex != -1, "Considerable group doesn't exist");

        // The first group already heads the nested groups, so it stays put instead of moving ahead
        // of the filters.
        if (innerGroupIndex == 0)
        {
            return;
        }

        // This swap mirrors the one-step move that MoveUp makes on the base children, which keeps
        // the two orders matched.
        _innerGroups.Swap(innerGroupIndex, innerGroupIndex - 1);
        base.MoveUp(innerGroup);
    }

    public void DownInnerGroup(TableViewConsiderableGroupTreeItem innerGroup)
    {
        Guard.ThrowIf.Argument.IsNull(innerGroup, nameof(innerGroup));

        int innerGroupIndex = _innerGroups.IndexOf(innerGroup);
        Guard.ThrowIf.Invariant.Failed(innerGroupIndex != -1, "Considerable group doesn't exist");

        // The last group has nothing after it to swap with, so the call returns without changes.
        if (innerGroupIndex == _innerGroups.Count - 1)
        {
            return;
        }

        _innerGroups.Swap(innerGroupIndex, innerGroupIndex + 1);
        base.MoveDown(innerGroup);
    }
}
