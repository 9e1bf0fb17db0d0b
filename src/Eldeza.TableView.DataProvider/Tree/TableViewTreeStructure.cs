/*
 * The result of a tree calculation: the profile it was built for, a content control status that is
 * set internally, and two separate root nodes, Root and MissingDataRoot. Each root starts with no
 * instances, no column values and Valid status.
 */
#nullable enable
using Eldeza.TableView.DataProvider.Data;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.DataProvider.Tree;

public sealed class TableViewTreeStructure
{
    internal TableViewTreeStructure(TableViewProfile tableViewProfile)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewProfile, nameof(tableViewProfile));

        TableViewProfile = tableViewProfile;
        Root = new GroupOfInstancesNodeWithInnerGroups(InstancesCollection.Empty, ConstantList<ColumnValueWithoutCounterValues>.Empty);
        MissingDataRoot = new GroupOfInstancesNodeWithInnerGroups(InstancesCollection.Empty, ConstantList<ColumnValueWithoutCounterValues>.Empty);
    }
    public TableViewProfile TableViewProfile { get; }
    /// <summary>
    /// Holds the enum's default value until it is set internally.
    /// </summary>
    public TableViewContentControlStatus ContentControlStatus { get; internal set; }
    internal IGroupOfInstancesNodeWithInnerGroups Root { get; }
    internal IGroupOfInstancesNodeWithInnerGroups MissingDataRoot { get; }
}
