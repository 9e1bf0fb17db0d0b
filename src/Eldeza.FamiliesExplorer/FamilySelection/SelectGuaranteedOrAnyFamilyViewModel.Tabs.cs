using System;
using System.Collections.Generic;
using System.Windows.Input;
using Eldeza.FamiliesExplorer.Resources;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Xceed.Wpf.Toolkit.SearchableSelectionTreeTabs;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.FamiliesExplorer.FamilySelection;

internal sealed partial class SelectGuaranteedOrAnyFamilyViewModel
{
    /// <summary>
    /// Two tabs over the families the provider gives: the guaranteed ones (those the filter allows) and all of them.
    /// Each family shows its visible and reference properties; a property item hands the command and the callbacks on.
    /// </summary>
    public SelectGuaranteedOrAnyFamilyViewModel(
        Func<IEnumerable<IFamilyFacadeData>> familiesProvider,
        IFamilyAllowabilityFilter familyFilter,
        IContextMenuProvider<IFamilyExplorerTreeItem> contextMenuProvider,
        ICommand? doubleClickCommand,
        Action<FamilyLocationInHierarchy>? addPropertyWithFamilyLocation,
        Action<ConstantList<PropertyInHierarchyData>>? addNestedProperty)
    {
        Guard.ThrowIf.Argument.IsNull(familiesProvider);
        Guard.ThrowIf.Argument.IsNull(familyFilter);
        Guard.ThrowIf.Argument.IsNull(contextMenuProvider);

        FamilyTreeItem CreateFamilyTreeItem(IFamilyFacadeData family) => new(
            family,
            property => property.IsVisibleOrReference(),
            (property, parent) => new FamilyPropertyTreeItem(parent, property, doubleClickCommand, addPropertyWithFamilyLocation, addNestedProperty, parent.IsEnabled));

        Tabs = new ISearchableSelectionTreeViewModel[]
        {
            new FamiliesSelectionTree(Strings.GuaranteedOptions, CategorizeFamilies(familiesProvider, familyFilter, CreateFamilyTreeItem), contextMenuProvider),
            new FamiliesSelectionTree(Strings.AllOptions, CategorizeFamilies(familiesProvider, AllFamiliesAreAllowedFilter.Instance, CreateFamilyTreeItem), contextMenuProvider)
        };
    }
}
