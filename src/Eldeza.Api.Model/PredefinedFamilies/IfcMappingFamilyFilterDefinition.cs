/*
 * Declares the family filter of the IFC mapping. A record belongs to an instance filter through
 * its InstanceId, selects a family facade, and carries the condition, location, level and absence
 * location applied to it. All eight descriptions are built by initializers before the constructor
 * calls the base Initialize, and FamilyName is fixed.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using FamilyLocation = Eldeza.ModelsRepository.DataProvider.FamilyLocation;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("e35260f4-7403-437a-9a01-b0eb2d7b9c66")]
public sealed class IfcMappingFamilyFilterDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningInstanceFilterId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningInstanceFilterId", "Filter by instance Id", "IFC mapping family filter");

    public IExchangePropertyDescription<FamilyFacadeId> SelectedFamilyFacadeId { get; } =
        new ExchangePropertyDescription<FamilyFacadeId>("SelectedFamilyFacadeId", "Selected option id", "IFC mapping family filter");

    public IExchangePropertyDescription<FilterByFamilyCondition> FamilyCondition { get; } =
        new ExchangePropertyDescription<FilterByFamilyCondition>("FamilyCondition", "Imposed condition", "IFC mapping family filter");

    /// <summary>
    /// The property and its type share the name FamilyLocation, and C# resolves the type argument
    /// through the alias above.
    /// </summary>
    public IExchangePropertyDescription<FamilyLocation> FamilyLocation { get; } =
        new ExchangePropertyDescription<FamilyLocation>("FamilyLocation", "Option location", "IFC mapping family filter");

    /// <summary>
    /// The type is uint, so the level can never be negative, while zero is allowed.
    /// </summary>
    public IExchangePropertyDescription<uint> FamilyLocationLevel { get; } =
        new ExchangePropertyDescription<uint>("FamilyLocationLevel", "Level", "IFC mapping family filter");

    public IExchangePropertyDescription<AbsenceFamilyLocation> AbsenceFamilyLocation { get; } =
        new ExchangePropertyDescription<AbsenceFamilyLocation>("AbsenceFamilyLocation", "Absence option location", "IFC mapping family filter");

    public IExchangePropertyDescription<int> SerialNumber { get; } = new ExchangePropertyDescription<int>("SerialNumber", "Serial number", "IFC mapping family filter");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingFamilyFilterDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC mapping family filter";
}
