/*
 * Declares the class matching rule of the IFC mapping. It points to its owning schema version
 * profile by InstanceId and names an IFC class. The constructor calls the base Initialize once all
 * four properties are set.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("91ca0494-d2e3-4aa2-8b0f-2c1e2a9ac574")]
public sealed class IfcMappingClassTranslationRuleDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningVersionedProfileId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningVersionedProfileId", "IFC mapping schema version profile ID", "IFC mapping class matching");

    public IExchangePropertyDescription<IfcObjectClass> IfcClass { get; } =
        new ExchangePropertyDescription<IfcObjectClass>("IfcClass", "IFC class", "IFC mapping class matching");

    /// <summary>
    /// This is a plain int, and nothing in this class keeps serial numbers unique or ordered among
    /// rules.
    /// </summary>
    public IExchangePropertyDescription<int> SerialNumber { get; } = new ExchangePropertyDescription<int>("SerialNumber", "Serial number", "IFC mapping class matching");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingClassTranslationRuleDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC mapping class matching";
}
