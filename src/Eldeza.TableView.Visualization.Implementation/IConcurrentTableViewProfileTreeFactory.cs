using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Implementation.TreeItems;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Builds the table view profile editor's tree from a profile, and family filter subtrees.
/// </summary>
internal interface IConcurrentTableViewProfileTreeFactory
{
    TableViewProfileRootTreeItem CreateProfileTree(ProductId profileId, TableViewProfile profile, ITableViewStructureCopier copier);

    TableViewFamilyFilterTreeItem CreateFamilyFilterSubTree(TableViewFilterTreeItem parent, IFamilyFacadeData facadeData);

    bool TryCreateFamilyFilterSubTree(TableViewFilterTreeItem parent, FilterByFamily filterByFamily, [NotNullWhen(true)] out TableViewFamilyFilterTreeItem? familyFilterTreeItem);
}
