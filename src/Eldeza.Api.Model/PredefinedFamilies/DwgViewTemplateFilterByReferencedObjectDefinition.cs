/*
 * Defines the filter-by-referenced-object family with two descriptions, an InstanceId keyed
 * PropertyFilterId and a name, and calls Initialize once both are built.
 */
#nullable disable
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("205a8dfc-44c2-4061-8d24-af6ef5c403e0")]
public sealed class DwgViewTemplateFilterByReferencedObjectDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// No serial number accompanies this reference, unlike the instance, option and matcher
    /// filters, so this family carries a link without a position.
    /// </summary>
    public IExchangePropertyDescription<InstanceId> PropertyFilterId { get; } = new ExchangePropertyDescription<InstanceId>("PropertyFilterId", "Filter by property id", "Filter by referenced object", "");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name", "");

    public DwgViewTemplateFilterByReferencedObjectDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Filter by referenced object";
}
