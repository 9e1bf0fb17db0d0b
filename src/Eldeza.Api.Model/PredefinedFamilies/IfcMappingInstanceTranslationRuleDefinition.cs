/*
 * Declares the instance matching rule of the IFC mapping, which refers to its class matching rule
 * by InstanceId and has a name. The base Initialize runs from the constructor after both
 * properties are assigned.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("9749bf77-e330-45a9-bcdd-79bebfc3a4dc")]
public sealed class IfcMappingInstanceTranslationRuleDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> ClassTranslationRuleId { get; } =
        new ExchangePropertyDescription<InstanceId>("ClassTranslationRuleId", "Class matching ID", "IFC mapping instance matching");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingInstanceTranslationRuleDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC mapping instance matching";
}
