/*
 * Declares the property filter for joint elements. It belongs to a connection point filter through
 * OwningFilterId, chooses a family facade and a property within it, and holds one
 * JointElementPropertyFilterCondition. The constructor calls the base Initialize once all five
 * initializers have run.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("6058f06d-ff3a-4c4a-99d2-8ed69d10c723")]
public sealed class JointElementFamilyPropertyFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningFilterId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningFilterId", "Joint element connection point filter", "Joint element property filter");

    public IExchangePropertyDescription<FamilyFacadeId> FamilyFacadeId { get; } =
        new ExchangePropertyDescription<FamilyFacadeId>("FamilyFacadeId", "Selected family", "Joint element property filter");

    public IExchangePropertyDescription<DataValueFieldId> PropertyId { get; } = new ExchangePropertyDescription<DataValueFieldId>("PropertyId", "Property", "Joint element property filter");

    /// <summary>
    /// This holds a single condition, not a list like the IFC mapping property filter keeps.
    /// </summary>
    public IExchangePropertyDescription<JointElementPropertyFilterCondition> PropertyFilterCondition { get; } =
        new ExchangePropertyDescription<JointElementPropertyFilterCondition>("PropertyFilterCondition", "Property filter conditions", "Joint element property filter");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public JointElementFamilyPropertyFilterDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Joint element property filter";
}
