using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The item of one IFC schema version under the profile's root; its children are the class
/// translation rules.
/// </summary>
public interface IIfcMappingProfileVersionTreeItem : IIfcMappingProfileTreeItem
{
    /// <summary>
    /// Gets the IFC schema version of the item.
    /// </summary>
    IfcVersion SchemaVersion { get; }

    /// <summary>
    /// Tells whether another class translation rule of this version than the owner maps to the object class.
    /// </summary>
    bool IsIfcObjectClassUsedBySibling(IIfcMappingProfileClassTranslationRuleTreeItem owner, IfcObjectClass objectClass);
}
