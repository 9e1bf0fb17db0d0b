/*
 * Declares a family with one IfcGuid-typed property grouped under IFC. The constructor calls the
 * base Initialize after the initializer has assigned it.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("b7e8a3f1-5d2c-4e9a-8f6b-1c3d5e7a9b0d")]
public sealed class IfcGlobalIdDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<IfcGuid> IfcGlobalId { get; } = new ExchangePropertyDescription<IfcGuid>("IfcGlobalId", "IFC Global ID", "IFC");

    public IfcGlobalIdDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "IFC Global ID";
}
