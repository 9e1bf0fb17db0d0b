/*
 * Declares the family of type selection rules for joint elements: one FamilyFacadeId naming the
 * joint element type, plus a name. The FamilyName string equals the third argument of
 * JointElementType, and the constructor calls the base Initialize after both initializers.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("005df4df-8640-463d-bb57-7239c9821d9f")]
public sealed class JointElementProductMatcherDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<FamilyFacadeId> JointElementType { get; } =
        new ExchangePropertyDescription<FamilyFacadeId>("JointElementType", "Joint element type", "Specific joint element type selection rules");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public JointElementProductMatcherDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Specific joint element type selection rules";
}
