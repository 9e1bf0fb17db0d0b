using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;

/// <summary>
/// An item of the DWG view template tree that is copied to the clipboard.
/// </summary>
public interface IDwgViewTemplateCopyableTreeItem : IDwgViewTemplateTreeItem, ICopyableTemplateConfigurationTreeViewItem;
