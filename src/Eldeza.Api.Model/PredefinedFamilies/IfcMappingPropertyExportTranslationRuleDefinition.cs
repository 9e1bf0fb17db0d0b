/*
 * Declares the property export rule of the IFC mapping. Each record belongs to an instance
 * matching rule by InstanceId and names the IFC property, its category and its type id. It also
 * holds a mask expression string and a list of IfcMappingExportMaskDependency values. The
 * constructor calls the base Initialize once all seven initializers have run, and FamilyName is
 * the same string the import rule uses.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("fe7c7eb5-f69b-44ac-97fe-bfe97396579e")]
public sealed class IfcMappingPropertyExportTranslationRuleDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<InstanceId> OwningInstanceTranslationRuleId { get; } =
        new ExchangePropertyDescription<InstanceId>("OwningInstanceTranslationRuleId", "Instance matching ID", "IFC mapping property matching");

    public IExchangePropertyDescription<IfcPropertyName> IfcPropertyName { get; } =
        new ExchangePropertyDescription<IfcPropertyName>("IfcPropertyName", "IFC property name", "IFC mapping property matching");

    public IExchangePropertyDescription<string> IfcCategory { get; } =
        new ExchangePropertyDescription<string>("IfcCategory", "IFC property category", "IFC mapping property matching");

    public IExchangePropertyDescription<TypeDefinitionId> IfcPropertyTypeId { get; } =
        new ExchangePropertyDescription<TypeDefinitionId>("IfcPropertyTypeId", "IFC property type ID", "IFC mapping property matching");

    public IExchangePropertyDescription<string> ExportMaskExpression { get; } =
        new ExchangePropertyDescription<string>("ExportMaskExpression", "Export mask", "IFC mapping property matching");

    /// <summary>
    /// This shares the second argument "Export mask" with ExportMaskExpression, so only the first
    /// argument and the type tell the two descriptions apart.
    /// </summary>
    public IExchangePropertyDescription<IReadOnlyList<IfcMappingExportMaskDependency>> ExportMaskDependencies { get; } =
        new ExchangePropertyDescription<IReadOnlyList<IfcMappingExportMaskDependency>>("ExportMaskDependencies", "Export mask", "IFC mapping property matching");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingPropertyExportTranslationRuleDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC mapping property matching";
}
