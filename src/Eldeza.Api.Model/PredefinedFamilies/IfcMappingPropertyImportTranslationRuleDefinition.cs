/*
 * Declares the property import rule of the IFC mapping. It belongs to an instance matching rule by
 * InstanceId and targets a property by DataValueFieldId within a chosen family facade. It also
 * holds an import mask string with a list of IfcMappingImportMaskDependency values. The
 * constructor calls the base Initialize after all six initializers.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("79cceede-c172-4713-90b0-b52eacf72785")]
public sealed class IfcMappingPropertyImportTranslationRuleDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningInstanceTranslationRuleId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningInstanceTranslationRuleId", "Instance matching ID", "IFC mapping property matching");

    public IExchangePropertyDescription<DataValueFieldId> PropertyId { get; } =
        new ExchangePropertyDescription<DataValueFieldId>("PropertyId", "Property id", "IFC mapping property matching");

    public IExchangePropertyDescription<FamilyFacadeId> FamilyFacadeId { get; } =
        new ExchangePropertyDescription<FamilyFacadeId>("FamilyFacadeId", "Selected option id", "IFC mapping property matching");

    public IExchangePropertyDescription<string> ImportMaskExpression { get; } =
        new ExchangePropertyDescription<string>("ImportMaskExpression", "Import mask", "IFC mapping property matching");

    /// <summary>
    /// This uses the same second argument "Import mask" as ImportMaskExpression, so the first
    /// argument and the element type are what differ.
    /// </summary>
    public IExchangePropertyDescription<IReadOnlyList<IfcMappingImportMaskDependency>> ImportMaskDependencies { get; } =
        new ExchangePropertyDescription<IReadOnlyList<IfcMappingImportMaskDependency>>("ImportMaskDependencies", "Import mask", "IFC mapping property matching");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingPropertyImportTranslationRuleDefinition()
    {
        Initialize();
    }
    
    /// <summary>
    /// This is the same string as the export rule's FamilyName, so the FamilyDefinitionId attribute
    /// value is what tells the two families apart.
    /// </summary>
    protected override string FamilyName => "IFC mapping property matching";
}
