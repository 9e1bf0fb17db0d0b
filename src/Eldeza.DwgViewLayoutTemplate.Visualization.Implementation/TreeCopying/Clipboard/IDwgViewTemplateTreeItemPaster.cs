using Eldeza.DwgViewLayoutTemplate.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Clipboard;

/// <summary>
/// Pastes the clipboard's copy into DWG view template tree items of one kind.
/// </summary>
internal interface IDwgViewTemplateTreeItemPaster : ITreeItemPaster<IDwgViewTemplateTreeItem, IDwgViewTemplateCopyableTreeItem>
{
}
