namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// A property filter of a family filter.
/// </summary>
public interface IIfcMappingProfilePropertyFilterTreeItem : IIfcMappingProfileCopyableTreeItem, IIfcMappingProfilePastingTargetTreeItem;
