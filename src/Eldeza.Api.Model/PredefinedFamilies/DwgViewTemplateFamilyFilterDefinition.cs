/*
 * Defines the family that filters a 2D view layout template by option, using eight typed
 * descriptions. An InstanceId keyed OwningInstanceFilterId points at another instance, and a
 * FamilyFacadeId identifies the selected option. A condition, a location, a level and an absence
 * location qualify the match. A serial number and a name complete the set, and all descriptions
 * exist before the constructor calls Initialize.
 */
#nullable disable
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("de4d9948-2215-4310-9481-6c3901f1784c")]
public sealed class DwgViewTemplateFamilyFilterDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// Typed InstanceId, the same reference type that the instance filter family uses for its link
    /// keyed GraphicalLayoutMatcherId.
    /// </summary>
    public IExchangePropertyDescription<InstanceId> OwningInstanceFilterId { get; } = new ExchangePropertyDescription<InstanceId>("OwningInstanceFilterId", "Filter by instance Id", "Filter by option of 2D view layout template", "");

    public IExchangePropertyDescription<FamilyFacadeId> SelectedFamilyFacadeId { get; } = new ExchangePropertyDescription<FamilyFacadeId>("SelectedFamilyFacadeId", "Selected option id", "Filter by option of 2D view layout template", "");

    public IExchangePropertyDescription<FilterByFamilyCondition> FamilyCondition { get; } = new ExchangePropertyDescription<FilterByFamilyCondition>("FamilyCondition", "Imposed condition", "Filter by option of 2D view layout template", "");

    public IExchangePropertyDescription<FamilyLocation> FamilyLocation { get; } = new ExchangePropertyDescription<FamilyLocation>("FamilyLocation", "Option location", "Filter by option of 2D view layout template", "");

    /// <summary>
    /// The level is an unsigned integer, so negative values cannot be held here, unlike the signed
    /// serial number below.
    /// </summary>
    public IExchangePropertyDescription<uint> FamilyLocationLevel { get; } = new ExchangePropertyDescription<uint>("FamilyLocationLevel", "Level", "Filter by option of 2D view layout template", "");

    public IExchangePropertyDescription<AbsenceFamilyLocation> AbsenceFamilyLocation { get; } = new ExchangePropertyDescription<AbsenceFamilyLocation>("AbsenceFamilyLocation", "Absence option location", "Filter by option of 2D view layout template", "");

    public IExchangePropertyDescription<int> SerialNumberInInstanceFilter { get; } = new ExchangePropertyDescription<int>("SerialNumberInInstanceFilter", "Serial number", "Filter by option of 2D view layout template", "");

    /// <summary>
    /// Name is used as key, label and third argument alike, a pattern repeated in the other
    /// template filter families.
    /// </summary>
    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name", "");

    public DwgViewTemplateFamilyFilterDefinition()
    {
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Filter by option of 2D view layout template";
}
