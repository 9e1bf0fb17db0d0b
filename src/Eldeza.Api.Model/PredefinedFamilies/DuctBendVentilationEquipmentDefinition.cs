/*
 * Declares the duct bend family as a sealed definition with five typed exchange property
 * descriptions and a family name. All of them are created by property initializers when an
 * instance is built, and the constructor then calls Initialize.
 */
#nullable disable
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("323e5a9b-4e76-45bd-9a02-15c68b6e1abc")]
public sealed class DuctBendVentilationEquipmentDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Length> RoundingRadius { get; } = new ExchangePropertyDescription<Length>("RoundingRadius", "Rounding radius", "Duct bend", "");

    /// <summary>
    /// Angle is typed PrincipalAngle rather than a plain number, unlike the Length-typed size
    /// properties around it.
    /// </summary>
    public IExchangePropertyDescription<PrincipalAngle> Angle { get; } = new ExchangePropertyDescription<PrincipalAngle>("Angle", "Angle", "Duct bend", "");

    public IExchangePropertyDescription<Length> ProfileHeight { get; } = new ExchangePropertyDescription<Length>("ProfileHeight", "Profile height", "Duct bend", "");

    public IExchangePropertyDescription<Length> ProfileWidth { get; } = new ExchangePropertyDescription<Length>("ProfileWidth", "Profile width", "Duct bend", "");

    public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } = new ExchangePropertyDescription<TransformationMatrix>("Transformation", "Coordinates and orientation", "Graphic element", "");

    public DuctBendVentilationEquipmentDefinition()
    {
        // Property initializers run before this constructor body, so every description and
        // FamilyName are already assigned when Initialize is called.
        this.Initialize();
    }

    protected override string FamilyName { get; } = "Duct bend";
}
