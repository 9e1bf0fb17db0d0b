/*
 * Tree node for one family. During construction it builds a child node for each property that the
 * caller's predicate accepts, using the caller's factory, and a child stays enabled only if the
 * family node is enabled too.
 */
namespace Eldeza.FamiliesExplorer.TreeItems;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.Windows.Input.TreeViewItem;

public sealed class FamilyTreeItem : FilteringTreeListBoxItem<FamilyPropertyTreeItem>, IFamilyExplorerTreeItem
{
    public FamilyTreeItem(
        IFamilyFacadeData familyData,
        Func<IPropertyData, bool> isPropertyShown,
        Func<IPropertyData, FamilyTreeItem, FamilyPropertyTreeItem> propertyItemCreationFunc)
        : base(familyData.Name)
    {
        Guard.ThrowIf.Argument.IsNull(isPropertyShown);
        Guard.ThrowIf.Argument.IsNull(propertyItemCreationFunc);
        Guard.ThrowIf.Argument.IsNull(familyData);

        FamilyData = familyData;
        // Runs after FamilyData is set, because AddPropertyItems reads its Properties.
        AddPropertyItems(isPropertyShown, propertyItemCreationFunc);
    }

    public IFamilyFacadeData FamilyData { get; }

    void AddPropertyItems(
        Func<IPropertyData, bool> isPropertyShown,
        Func<IPropertyData, FamilyTreeItem, FamilyPropertyTreeItem> propertyItemCreationFunc)
    {
        foreach (var pd in FamilyData.Properties)
        {
            if (isPropertyShown(pd))
            {
                var item = propertyItemCreationFunc(pd, this);
                // Combined with AND, so a child created enabled is disabled whenever this family
                // node is disabled; for example, a child true and a family false gives false.
                item.IsEnabled &= IsEnabled;
                AddItem(item);
            }
        }
    }
}
