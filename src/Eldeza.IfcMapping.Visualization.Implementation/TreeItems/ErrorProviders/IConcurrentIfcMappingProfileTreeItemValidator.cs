using Eldeza.IfcMapping.Visualization.TreeItems;

namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders;

/// <summary>
/// Checks an item of the IFC mapping profile tree with the registered error providers.
/// </summary>
internal interface IConcurrentIfcMappingProfileTreeItemValidator
{
    /// <summary>
    /// Tells whether the item has an error, and gives the first one found.
    /// </summary>
    bool DoesTreeItemHaveErrors(IIfcMappingProfileTreeItem item, out string error);
}
