using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// An item of the IFC mapping profile tree that is copied to the clipboard.
/// </summary>
public interface IIfcMappingProfileCopyableTreeItem : IIfcMappingProfileTreeItem, ICopyableTemplateConfigurationTreeViewItem;
