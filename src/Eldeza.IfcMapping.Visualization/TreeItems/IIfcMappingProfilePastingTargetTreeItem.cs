namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// An item of the IFC mapping profile tree that a copied item is pasted into or beside.
/// </summary>
public interface IIfcMappingProfilePastingTargetTreeItem : IIfcMappingProfileTreeItem
{
    /// <summary>
    /// Gets the text of the paste operation onto this item.
    /// </summary>
    string PastingDescription { get; }
}
