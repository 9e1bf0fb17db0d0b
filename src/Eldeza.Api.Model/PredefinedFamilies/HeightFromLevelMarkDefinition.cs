/*
 * Declares a family whose single property holds a height from the level mark, typed as Meter from
 * the units library rather than a general length type. The constructor calls the base Initialize
 * once the property is set.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("680f609e-aa26-417f-92d2-551e21210568")]
public sealed class HeightFromLevelMarkDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Meter> HeightFromLevelMark { get; } = new ExchangePropertyDescription<Meter>("HeightFromLevelMark", "Height from level mark", "Level");

    public HeightFromLevelMarkDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Height from level mark";
}
