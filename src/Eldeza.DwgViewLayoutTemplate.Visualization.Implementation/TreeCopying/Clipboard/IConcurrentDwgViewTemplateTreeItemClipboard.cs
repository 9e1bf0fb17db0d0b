using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;

/// <summary>
/// The DWG view template tree's clipboard: copies its items and pastes the copy into them.
/// </summary>
internal interface IConcurrentDwgViewTemplateTreeItemClipboard : IConcurrentTreeItemClipboard<IDwgViewTemplateTreeItem, IDwgViewTemplateCopyableTreeItem>
{
}
