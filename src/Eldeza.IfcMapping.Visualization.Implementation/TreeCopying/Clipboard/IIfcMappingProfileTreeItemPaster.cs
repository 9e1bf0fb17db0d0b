using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;

/// <summary>
/// Pastes the clipboard's copy into IFC mapping profile tree items of one kind.
/// </summary>
internal interface IIfcMappingProfileTreeItemPaster : ITreeItemPaster<IIfcMappingProfileTreeItem, IIfcMappingProfileCopyableTreeItem>
{
}
