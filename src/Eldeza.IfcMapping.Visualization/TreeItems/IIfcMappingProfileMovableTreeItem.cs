using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// An item of the IFC mapping profile tree that moves up and down among its parent's children.
/// </summary>
public interface IIfcMappingProfileMovableTreeItem : IIfcMappingProfileTreeItem, ITemplateConfigurationTreeViewMovableItem;
