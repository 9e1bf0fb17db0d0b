using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// An item of the DWG view template tree that moves up and down among its parent's children.
/// </summary>
public interface IDwgViewTemplateMovableTreeItem : IDwgViewTemplateTreeItem, ITemplateConfigurationTreeViewMovableItem;
