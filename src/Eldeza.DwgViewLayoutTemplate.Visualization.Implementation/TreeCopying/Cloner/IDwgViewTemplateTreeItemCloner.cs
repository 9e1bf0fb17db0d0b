/*
 * Copies filter item content from a source into an existing destination item. The destination
 * comes first in every method.
 */
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner;

internal interface IDwgViewTemplateTreeItemCloner
{
    void CloneInstanceFilterTreeItem(InstanceFilterTreeItem destinationTreeItem, InstanceFilterTreeItem sourceTreeItem);

    void ClonePropertyFilterTreeItem(PropertyFilterTreeItem destinationTreeItem,
        PropertyFilterTreeItem sourceTreeItem);

    void CloneFamilyFilterTreeItem(FamilyFilterTreeItemBase destinationTreeItem, FamilyFilterTreeItemBase sourceTreeItem);
}
