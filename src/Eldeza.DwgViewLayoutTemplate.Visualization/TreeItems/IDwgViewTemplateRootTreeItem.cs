namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// The root of the DWG view template tree: the template itself.
/// </summary>
public interface IDwgViewTemplateRootTreeItem : IDwgViewTemplateTreeItem;
