using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The instance translation rule of a class translation rule; its children are the family translation rules.
/// </summary>
public interface IIfcMappingProfileInstanceTranslationRuleTreeItem : IIfcMappingProfileCopyableTreeItem, IIfcMappingProfilePastingTargetTreeItem
{
    /// <summary>
    /// Gets the IFC schema version of the rule.
    /// </summary>
    IfcVersion SchemaVersion { get; }
}
