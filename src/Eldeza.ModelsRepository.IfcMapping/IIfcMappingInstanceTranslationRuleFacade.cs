using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.IfcMapping;

/// <summary>
/// Facade of a class rule's instance translation rule; a class rule has at most one.
/// </summary>
[PredefinedFamily("{9749BF77-E330-45A9-BCDD-79BEBFC3A4DC}", "IfcMappingInstanceTranslationRule")]
public interface IIfcMappingInstanceTranslationRuleFacade : IPredefinedFamilyFacade, IMultipleFamilyFacade
{
    /// <summary>
    /// The class rule the instance rule belongs to (stored as "ClassTranslationRuleId").
    /// </summary>
    [FamilyProperty("ClassTranslationRuleId", "ClassTranslationRuleId", "IfcMappingInstanceTranslationRule", PropertyEditMode.Hidden)]
    [PropertySerializedType(typeof(InstanceId))]
    FamilyId OwningClassTranslationRuleId { get; }
}
