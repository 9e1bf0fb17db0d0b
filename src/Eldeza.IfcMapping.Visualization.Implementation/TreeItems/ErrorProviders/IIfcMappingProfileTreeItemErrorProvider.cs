using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.ErrorProviders;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

/// <summary>
/// One rule an item of the IFC mapping profile tree is checked against.
/// </summary>
internal interface IIfcMappingProfileTreeItemErrorProvider : ITemplateConfigurationTreeItemErrorProvider<IIfcMappingProfileTreeItem>;
