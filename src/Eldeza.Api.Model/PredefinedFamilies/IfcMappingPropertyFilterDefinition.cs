/*
 * Declares the property filter of the IFC mapping. It belongs to a family filter by InstanceId,
 * picks a property by DataValueFieldId, and holds both a free expression string and a list of
 * PropertyFilterCondition values. The constructor calls the base Initialize after all five
 * initializers.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("f2b61051-9172-428e-ba6b-3da33332bb22")]
public sealed class IfcMappingPropertyFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningFamilyFilterId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningFamilyFilterId", "Filter by option id", "IFC mapping property filter");

    public IExchangePropertyDescription<DataValueFieldId> PropertyId { get; } = new ExchangePropertyDescription<DataValueFieldId>("PropertyId", "Property id", "IFC mapping property filter");

    public IExchangePropertyDescription<string> Expression { get; } = new ExchangePropertyDescription<string>("Expression", "Expression", "IFC mapping property filter");

    /// <summary>
    /// Because the type is a read-only list, one filter record holds any number of conditions,
    /// including none.
    /// </summary>
    public IExchangePropertyDescription<IReadOnlyList<PropertyFilterCondition>> PropertyFilterConditions { get; } =
        new ExchangePropertyDescription<IReadOnlyList<PropertyFilterCondition>>("PropertyFilterConditions", "Filter by property conditions", "IFC mapping property filter");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingPropertyFilterDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC mapping property filter";
}
