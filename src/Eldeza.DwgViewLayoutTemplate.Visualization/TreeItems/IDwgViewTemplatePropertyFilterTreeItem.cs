namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// A property filter of a family filter.
/// </summary>
public interface IDwgViewTemplatePropertyFilterTreeItem : IDwgViewTemplateCopyableTreeItem, IDwgViewTemplatePastingTargetTreeItem;
