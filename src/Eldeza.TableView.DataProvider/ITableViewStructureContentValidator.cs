using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Marks the leaf rows of a table view tree that break the profile's content control.
/// </summary>
internal interface ITableViewStructureContentValidator
{
    /// <summary>
    /// Marks the leaf rows sharing an instance; true when any does.
    /// </summary>
    bool MarkLeafGroupsIfHaveDuplication(TableViewTreeStructure tableViewTreeStructure);

    /// <summary>
    /// Marks the leaf rows holding an instance the control group lacks; true when any does.
    /// </summary>
    bool MarkLeafGroupsIfHaveUnnecessaryInstances(TableViewTreeStructure tableViewTreeStructure, InstancesCollection controlGroup);
}
