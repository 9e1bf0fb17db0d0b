/*
 * Declares the connection point filter for joint elements. It belongs to a joint element component
 * filter by InstanceId and selects one ConnectionPointTag from the HVAC value objects. The
 * constructor calls the base Initialize after the three initializers have run.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("7a13d77a-fcff-45a5-841f-726af1b3e2a6")]
public sealed class JointElementConnectionFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningProductFilterId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningProductFilterId", "Joint element component filter", "Joint element connection point filter");

    public IExchangePropertyDescription<ConnectionPointTag> ConnectionPointTag { get; } =
        new ExchangePropertyDescription<ConnectionPointTag>("ConnectionPointTag", "Connection point", "Joint element connection point filter");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public JointElementConnectionFilterDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Joint element connection point filter";
}
