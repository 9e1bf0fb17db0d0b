/*
 * A tree node for one group id. It holds the groups of instances under it, kept in a SortedList
 * built with the column values comparer given at construction. It also holds the number of empty
 * rows to place before and after its sub-groups.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Collections.Generic;

namespace Eldeza.TableView.DataProvider.Tree;

internal sealed class GroupedInstancesNode
{
    private readonly SortedList<IGroupOfInstancesNodeWithInnerGroups> _groupsOfInstances;

    public GroupedInstancesNode(
        IColumnValuesComparer columnValuesComparer,
        InstanceId groupId,
        uint numberOfEmptyRowsBeforeSubGroups,
        uint numberOfEmptyRowsAfterSubGroups)
    {
        Guard.ThrowIf.Argument.IsNull(columnValuesComparer, nameof(columnValuesComparer));

        GroupId = groupId;
        NumberOfEmptyRowsBeforeSubGroups = numberOfEmptyRowsBeforeSubGroups;
        NumberOfEmptyRowsAfterSubGroups = numberOfEmptyRowsAfterSubGroups;
        _groupsOfInstances = new SortedList<IGroupOfInstancesNodeWithInnerGroups>(columnValuesComparer);
    }

    public Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<IGroupOfInstancesNodeWithInnerGroups> GroupsOfInstances
    {
        // Wraps the sorted list again on every get.
        get => ReadOnlyListStatic.ToReadOnly<IGroupOfInstancesNodeWithInnerGroups>(_groupsOfInstances);
    }

    public InstanceId GroupId { get; }

    /// <summary>
    /// The empty-row counts are unsigned, so neither can be negative.
    /// </summary>
    public uint NumberOfEmptyRowsBeforeSubGroups { get;  }

    public uint NumberOfEmptyRowsAfterSubGroups { get; }

    public void AddGroupOfInstances(IGroupOfInstancesNodeWithInnerGroups groupOfInstances)
    {
        Guard.ThrowIf.Argument.IsNull(groupOfInstances, nameof(groupOfInstances));

        _groupsOfInstances.Add(groupOfInstances);
    }
}
