/*
 * Declares the family for a product built from an IFC model. Its one property holds the
 * ImportedIfcProjectId of the aggregated project, and the constructor calls the base Initialize
 * once it is assigned.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("0dfc7399-0415-4e12-8c63-04cd1abd1556")]
public sealed class IfcModelAggregatingProductDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<ImportedIfcProjectId> AggregatedIfcProjectId { get; } =
        new ExchangePropertyDescription<ImportedIfcProjectId>("AggregatedIfcProjectId", "Aggregated IFC project id", "Imported product properties");

    public IfcModelAggregatingProductDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Product created from IFC model";
}
