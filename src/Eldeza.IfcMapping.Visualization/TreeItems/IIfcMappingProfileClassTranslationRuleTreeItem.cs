using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The IFC mapping profile tree's item of an IFC class translation rule.
/// </summary>
public interface IIfcMappingProfileClassTranslationRuleTreeItem : IIfcMappingProfileTreeItem
{
    /// <summary>
    /// Gets the IFC schema version of the rule.
    /// </summary>
    IfcVersion SchemaVersion { get; }

    /// <summary>
    /// Gets the IFC object class the rule maps to.
    /// </summary>
    IfcClassEntry IfcObjectClass { get; }
}
