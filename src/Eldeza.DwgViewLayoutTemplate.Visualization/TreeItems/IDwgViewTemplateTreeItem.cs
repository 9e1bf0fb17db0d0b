using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// An item of the DWG view template editor's tree (Eldeza.DwgViewLayoutTemplate.Visualization.Implementation's items): what the tree controller, the
/// clipboard and the context menu take.
/// </summary>
public interface IDwgViewTemplateTreeItem : ITemplateConfigurationTreeViewItem;
