/*
 * Declares the operations that build, read and edit the view template tree. BuildTree and
 * ExtractTemplate convert between a ViewDesignTemplate and its root tree item. Each edit comes as
 * a Can/Do pair, so callers such as the context menu executors check first and act only when the
 * check passes.
 */
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation;

internal interface IDwgViewTemplateTreeController
{
    DwgViewTemplateRootTreeItem BuildTree(ViewDesignTemplate template);
    ViewDesignTemplate ExtractTemplate(DwgViewTemplateRootTreeItem root);

    bool CanAddGraphicalLayoutInstanceTo(IDwgViewTemplateTreeItem item);
    void AddGraphicalLayoutInstanceTo(IDwgViewTemplateTreeItem item, string name, GraphicalLayoutKind kind);

    bool CanRemoveGraphicalLayoutInstance(IDwgViewTemplateTreeItem item);
    void RemoveGraphicalLayoutInstance(IDwgViewTemplateTreeItem item);

    bool CanAddInstanceFilterTo(IDwgViewTemplateTreeItem item);
    /// <summary>
    /// Replacing is checked separately from adding, yet both go through AddInstanceFilterTo, which
    /// returns the new item.
    /// </summary>
    bool CanReplaceInstanceFilterIn(IDwgViewTemplateTreeItem item);
    InstanceFilterTreeItem AddInstanceFilterTo(IDwgViewTemplateTreeItem item);

    bool CanAddFamilyFilterTo(IDwgViewTemplateTreeItem item);
    void AddFamilyFilterTo(IDwgViewTemplateTreeItem item);
    /// <summary>
    /// The overload with family data returns the created filter; the other returns nothing.
    /// </summary>
    FamilyFilterTreeItemBase AddFamilyFilterTo(IDwgViewTemplateTreeItem item, IFamilyFacadeData facadeData);

    bool CanRemoveInstanceFilter(IDwgViewTemplateTreeItem item);
    void RemoveInstanceFilter(IDwgViewTemplateTreeItem item);
    bool CanRemoveFamilyFilter(IDwgViewTemplateTreeItem item);
    void RemoveFamilyFilter(IDwgViewTemplateTreeItem item);
    /// <summary>
    /// Moving up and down applies only to items that implement the movable interface.
    /// </summary>
    bool CanMoveUp(IDwgViewTemplateMovableTreeItem item);
    void MoveUp(IDwgViewTemplateMovableTreeItem item);
    bool CanMoveDown(IDwgViewTemplateMovableTreeItem item);
    void MoveDown(IDwgViewTemplateMovableTreeItem item);
}
