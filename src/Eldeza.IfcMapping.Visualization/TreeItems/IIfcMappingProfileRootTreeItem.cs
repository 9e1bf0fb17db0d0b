namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The root of the IFC mapping profile tree: the profile itself.
/// </summary>
public interface IIfcMappingProfileRootTreeItem : IIfcMappingProfileTreeItem;
