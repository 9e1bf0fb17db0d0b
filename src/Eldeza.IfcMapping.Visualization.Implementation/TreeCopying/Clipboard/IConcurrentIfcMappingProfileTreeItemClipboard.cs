using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeCopying.Clipboard;

/// <summary>
/// The IFC mapping profile tree's clipboard: copies its items and pastes the copy into them.
/// </summary>
internal interface IConcurrentIfcMappingProfileTreeItemClipboard : IConcurrentTreeItemClipboard<IIfcMappingProfileTreeItem, IIfcMappingProfileCopyableTreeItem>
{
}
