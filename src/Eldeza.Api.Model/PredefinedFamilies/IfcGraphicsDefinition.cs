/*
 * Declares the IFC graphics family with a single integer shell index, for which the type sets no
 * range. The constructor calls the base Initialize once the property exists.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("3163331a-97a6-4069-ab92-9665c9c1d91b")]
public sealed class IfcGraphicsDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<int> IfcShellIndex { get; } = new ExchangePropertyDescription<int>("IfcShellIndex", "IFC shell index", "IFC");

    public IfcGraphicsDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC Graphics";
}
