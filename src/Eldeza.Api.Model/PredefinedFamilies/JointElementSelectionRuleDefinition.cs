/*
 * Declares a joint element selection rule. It belongs to a type selection rule set through
 * OwningProductMatcherId and carries an int serial number, the RepositoryObjectId of its master
 * component, and a name. The constructor calls the base Initialize after the four initializers.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("035e6244-15db-42d0-b549-29c8a8925bbb")]
public sealed class JointElementSelectionRuleDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningProductMatcherId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningProductMatcherId", "Specific joint element type selection rules", "Joint element selection rule");

    /// <summary>
    /// This is a plain int, and nothing here keeps serial numbers unique among the rules of one
    /// owner.
    /// </summary>
    public IExchangePropertyDescription<int> SerialNumber { get; } = new ExchangePropertyDescription<int>("SerialNumber", "Serial number", "Joint element selection rule");

    public IExchangePropertyDescription<RepositoryObjectId> MasterProductId { get; } =
        new ExchangePropertyDescription<RepositoryObjectId>("MasterProductId", "Rule master component", "Joint element selection rule");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public JointElementSelectionRuleDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Joint element selection rule";
}
