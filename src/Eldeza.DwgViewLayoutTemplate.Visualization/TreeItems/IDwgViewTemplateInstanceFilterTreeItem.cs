namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// An instance filter of a graphical layout (or of a linked object property filter).
/// </summary>
public interface IDwgViewTemplateInstanceFilterTreeItem : IDwgViewTemplateMovableTreeItem, IDwgViewTemplateCopyableTreeItem, IDwgViewTemplatePastingTargetTreeItem;
