namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The IFC mapping profile tree's item of a family filter.
/// </summary>
public interface IIfcMappingProfileFamilyFilterTreeItem : IIfcMappingProfileTreeItem;
