namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// A family filter of an instance filter.
/// </summary>
public interface IDwgViewTemplateFamilyFilterTreeItem : IDwgViewTemplateMovableTreeItem, IDwgViewTemplateCopyableTreeItem, IDwgViewTemplatePastingTargetTreeItem;
