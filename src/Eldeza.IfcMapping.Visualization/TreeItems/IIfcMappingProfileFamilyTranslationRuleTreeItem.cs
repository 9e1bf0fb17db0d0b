using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization.TreeItems;

/// <summary>
/// The IFC mapping profile tree's item of a family translation rule.
/// </summary>
public interface IIfcMappingProfileFamilyTranslationRuleTreeItem : IIfcMappingProfileTreeItem
{
    /// <summary>
    /// Gets the IFC schema version of the rule.
    /// </summary>
    IfcVersion SchemaVersion { get; }

    /// <summary>
    /// Gets the family facade the rule is for.
    /// </summary>
    FamilyFacadeId FacadeId { get; }

    /// <summary>
    /// Gets the name of the family.
    /// </summary>
    string FamilyName { get; }
}
