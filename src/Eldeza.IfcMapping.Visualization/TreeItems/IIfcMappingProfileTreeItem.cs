using Eldeza.TemplateConfigurationTreeView;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// An item of the IFC mapping profile editor's tree (Eldeza.IfcMapping.Visualization.Implementation's items): what the tree controller, the
/// validator and the context menu take.
/// </summary>
public interface IIfcMappingProfileTreeItem : ITemplateConfigurationTreeViewItem;
