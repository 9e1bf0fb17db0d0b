/*
 * Declares the component filter for joint elements, tied to a selection rule by InstanceId and
 * carrying a name. The constructor calls the base Initialize after both initializers. Its owner
 * property has the same name, OwningSelectionRuleId, as the master component matching filter's.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("92209599-ab7a-4190-9a86-9040d7837c1c")]
public sealed class JointElementProductFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningSelectionRuleId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningSelectionRuleId", "Joint element selection rule", "Joint element component filter");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public JointElementProductFilterDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Joint element component filter";
}
