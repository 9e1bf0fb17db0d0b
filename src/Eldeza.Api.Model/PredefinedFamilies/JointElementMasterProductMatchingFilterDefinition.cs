/*
 * Declares the master component matching filter for joint elements. Each record belongs to a
 * selection rule by InstanceId, picks a family facade and one of its properties, and states the
 * ComparisonOperator to apply. The constructor calls the base Initialize after all five
 * initializers.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("46335db6-cc97-4039-8eb2-a949c5dcc563")]
public sealed class JointElementMasterProductMatchingFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningSelectionRuleId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningSelectionRuleId", "Joint element selection rule", "Joint element master component matching filter");

    public IExchangePropertyDescription<FamilyFacadeId> FamilyFacadeId { get; } =
        new ExchangePropertyDescription<FamilyFacadeId>("FamilyFacadeId", "Selected family", "Joint element master component matching filter");

    public IExchangePropertyDescription<DataValueFieldId> PropertyId { get; } = new ExchangePropertyDescription<DataValueFieldId>("PropertyId", "Property", "Joint element master component matching filter");

    /// <summary>
    /// Only the operator is stored here, and no value to compare against appears among this
    /// family's properties.
    /// </summary>
    public IExchangePropertyDescription<ComparisonOperator> ComparisonOperator { get; } =
        new ExchangePropertyDescription<ComparisonOperator>("ComparisonOperator", "Comparison operator", "Joint element master component matching filter");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public JointElementMasterProductMatchingFilterDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Joint element master component matching filter";
}
