namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// The DWG view template tree's item of a graphical layout (sheet) instance, under the root.
/// </summary>
public interface IGraphicalLayoutInstanceTreeItem : IDwgViewTemplateMovableTreeItem, IDwgViewTemplatePastingTargetTreeItem;
