/*
 * Declares a family that links an imported IFC component to a repository product: one property
 * holds the component's IfcGuid and another the matching product's repository id. The constructor
 * calls the base Initialize after all three initializers have run.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("1f8d053d-36c5-4570-98da-a00d6bc0584b")]
public sealed class IfcImportedProductReferenceDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<IfcGuid> ImportedComponentIfcGlobalId { get; } =
        new ExchangePropertyDescription<IfcGuid>("ImportedComponentIfcGlobalId", "Imported component IFC global id", "Imported product properties");

    public IExchangePropertyDescription<RepositoryObjectId> MatchingProductId { get; } =
        new ExchangePropertyDescription<RepositoryObjectId>("MatchingProductId", "Component ID", "Imported product properties");

    /// <summary>
    /// This property is grouped under Name, not under the imported-product group that the other two
    /// properties share.
    /// </summary>
    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcImportedProductReferenceDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC imported component reference";
}
