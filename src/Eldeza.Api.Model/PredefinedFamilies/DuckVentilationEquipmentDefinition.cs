/*
 * Defines the Duck family as five geometric descriptions typed Length or PrincipalAngle, plus a
 * placement transform. Initializers assign all of them before the constructor calls Initialize.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Length = Prisarix.Common.ValueObjects.Common.Length;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("999669d9-6077-428b-ba53-eaaa0c671f53")]
public sealed class DuckVentilationEquipmentDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// nameof(Length) names the property, giving the key Length. The generic argument Length is the
    /// aliased value type.
    /// </summary>
    public IExchangePropertyDescription<Length> Length { get; } = new ExchangePropertyDescription<Length>(nameof(Length), "Length", "Duck", "");

    public IExchangePropertyDescription<Length> Shift { get; } = new ExchangePropertyDescription<Length>(nameof(Shift), "Shift", "Duck", "");

    /// <summary>
    /// The angle is typed as PrincipalAngle rather than a raw number.
    /// </summary>
    public IExchangePropertyDescription<PrincipalAngle> Angle { get; } = new ExchangePropertyDescription<PrincipalAngle>(nameof(Angle), "Angle", "Duck", "");

    public IExchangePropertyDescription<Length> ProfileHeight { get; } =
        new ExchangePropertyDescription<Length>(nameof(ProfileHeight), "Profile height", "Duck", "");

    public IExchangePropertyDescription<Length> ProfileWidth { get; } =
        new ExchangePropertyDescription<Length>(nameof(ProfileWidth), "Profile width", "Duck", "");

    /// <summary>
    /// As in the diffuser family, the transform sits in the Graphic element group, under the label
    /// Coordinates and orientation.
    /// </summary>
    public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
        new ExchangePropertyDescription<TransformationMatrix>(nameof(Transformation), "Coordinates and orientation", "Graphic element", "");

    public DuckVentilationEquipmentDefinition() => Initialize();

    protected override string FamilyName => "Duck";
}
