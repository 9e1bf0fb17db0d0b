using Eldeza.IfcMapping.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView.CopyPaste;

namespace Eldeza.IfcMapping.Visualization.Implementation.Serialization;

/// <summary>
/// Gives the context a copied IFC mapping profile tree item is restored in when pasted.
/// </summary>
internal interface IIfcMappingProfileSerializationContextProvider : ITreeItemSerializationContextProvider<IIfcMappingProfileTreeItem>
{
}
