/*
 * Declares the fixtures family for ventilation equipment with three properties: a length, a
 * flow–pressure curve and a placement matrix. C# runs auto-property initializers before the
 * constructor body, so all three are already assigned when the base Initialize is called.
 */
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("062ea363-9d92-49a4-9bf4-dab0841a0b5e")]
public sealed class FixturesVentilationEquipmentDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Distance> Length { get; } = new ExchangePropertyDescription<Distance>("Length", "Length", "Fixtures");

    /// <summary>
    /// The type is a read-only list of flow–pressure pairs, so this one property holds a whole
    /// curve rather than a single reading.
    /// </summary>
    public IExchangePropertyDescription<IReadOnlyList<VolumetricFlowPressurePair>> PressureLossOnVolumetricFlowDependence { get; } =
        new ExchangePropertyDescription<IReadOnlyList<VolumetricFlowPressurePair>>("PressureLossOnVolumetricFlowDependence", "Pressure loss graph", "Fixtures");

    public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
        new ExchangePropertyDescription<TransformationMatrix>("Transformation", "Coordinates and orientation", "Graphic element");

    public FixturesVentilationEquipmentDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Fixtures";
}
