/*
 * Defines the specified air consumption family with a single VolumetricFlow description keyed
 * AirConsumption; its family name text reads Specified air consumption rather than matching the
 * class name.
 */
#nullable disable
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("68ccea53-0230-48b6-9853-0415df243c2b")]
public sealed class EditableAirConsumptionDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<VolumetricFlow> AirConsumption { get; } = new ExchangePropertyDescription<VolumetricFlow>("AirConsumption", "Air consumption", "Ventilation", "");

    public EditableAirConsumptionDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Specified air consumption";
}
