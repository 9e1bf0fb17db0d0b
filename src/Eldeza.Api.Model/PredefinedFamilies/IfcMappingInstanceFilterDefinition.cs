/*
 * Declares the instance filter of the IFC mapping. It belongs to a class matching rule through an
 * InstanceId and carries an int serial number and a name. The constructor calls the base
 * Initialize after the three initializers have run.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("8dc74309-ff78-4536-88b4-b9719f158ca6")]
public sealed class IfcMappingInstanceFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningClassTranslationRuleId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningClassTranslationRuleId", "Class matching ID", "IFC mapping instance filter");

    public IExchangePropertyDescription<int> SerialNumber { get; } = new ExchangePropertyDescription<int>("SerialNumber", "Serial number", "IFC mapping instance filter");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingInstanceFilterDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC mapping instance filter";
}
