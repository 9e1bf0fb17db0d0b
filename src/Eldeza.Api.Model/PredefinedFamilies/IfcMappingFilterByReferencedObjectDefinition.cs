/*
 * Declares a filter by referenced object in the IFC mapping. It is tied to an owning property
 * filter by InstanceId and carries a name, and the constructor calls the base Initialize after
 * both initializers.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("7ac7d015-42dc-4988-8888-e45c25cf439b")]
public sealed class IfcMappingFilterByReferencedObjectDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningPropertyFilterId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningPropertyFilterId", "Filter by property id", "Filter by referenced object");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingFilterByReferencedObjectDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Filter by referenced object";
}
