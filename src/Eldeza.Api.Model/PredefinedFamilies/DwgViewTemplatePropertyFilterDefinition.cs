/*
 * Defines the filter-by-property family of a 2D view layout template. It holds an InstanceId keyed
 * OwningFamilyFilterId, a DataValueFieldId for the property, a free-text expression, a read-only
 * list of PropertyFilterCondition values, and a name. The list type is why
 * System.Collections.Generic is imported.
 */
#nullable disable
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("314bf5ce-df66-4161-8039-3c72a3e0dab7")]
public sealed class DwgViewTemplatePropertyFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningFamilyFilterId { get; } = new ExchangePropertyDescription<InstanceId>("OwningFamilyFilterId", "Filter by option id", "Filter by property of 2D view layout template", "");

    /// <summary>
    /// Typed DataValueFieldId, unlike the InstanceId references that the template families use for
    /// their links to other instances.
    /// </summary>
    public IExchangePropertyDescription<DataValueFieldId> PropertyId { get; } = new ExchangePropertyDescription<DataValueFieldId>("PropertyId", "Property id", "Filter by property of 2D view layout template", "");

    public IExchangePropertyDescription<string> Expression { get; } = new ExchangePropertyDescription<string>("Expression", "Expression", "Filter by property of 2D view layout template", "");

    /// <summary>
    /// The value is a whole IReadOnlyList, so a single description carries any number of conditions
    /// rather than one description per condition.
    /// </summary>
    public IExchangePropertyDescription<IReadOnlyList<PropertyFilterCondition>> PropertyFilterConditions { get; } = new ExchangePropertyDescription<IReadOnlyList<PropertyFilterCondition>>("PropertyFilterConditions", "Filter by property conditions", "Filter by property of 2D view layout template", "");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name", "");

    public DwgViewTemplatePropertyFilterDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Filter by property of 2D view layout template";
}
