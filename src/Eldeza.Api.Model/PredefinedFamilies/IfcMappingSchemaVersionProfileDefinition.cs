/*
 * Declares the schema version profile of the IFC mapping, holding an IfcVersion value and a name.
 * The constructor calls the base Initialize after both initializers have assigned them.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("3c4714a9-f3aa-420a-bc2f-652e500f9195")]
public sealed class IfcMappingSchemaVersionProfileDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<IfcVersion> SchemaVersion { get; } =
        new ExchangePropertyDescription<IfcVersion>("SchemaVersion", "Schema version", "IFC mapping schema version profile");

    public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", "Name");

    public IfcMappingSchemaVersionProfileDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC mapping schema version profile";
}
