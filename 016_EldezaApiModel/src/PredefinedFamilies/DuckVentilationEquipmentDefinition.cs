using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Length = Prisarix.Common.ValueObjects.Common.Length;

namespace Eldeza.Api.Model.PredefinedFamilies;

/// <summary>
/// Family definition for a ventilation duct section, spelled "Duck" throughout. The spelling is
/// part of the family name and category captions, so changing it changes what is exchanged.
/// </summary>
[FamilyDefinitionId("999669d9-6077-428b-ba53-eaaa0c671f53")]
public sealed class DuckVentilationEquipmentDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The alias at the top makes Length mean the value type, even though this class also has a
    /// property named Length. nameof(Length) still yields the text "Length".
    /// </summary>
    public IExchangePropertyDescription<Length> Length { get; } = new ExchangePropertyDescription<Length>(name: nameof(Length), caption: "Length", categoryCaption: "Duck", unit: "");

    public IExchangePropertyDescription<Length> Shift { get; } = new ExchangePropertyDescription<Length>(name: nameof(Shift), caption: "Shift", categoryCaption: "Duck", unit: "");

    /// <summary>
    /// The angle uses PrincipalAngle, unlike the length-typed properties around it.
    /// </summary>
    public IExchangePropertyDescription<PrincipalAngle> Angle { get; } = new ExchangePropertyDescription<PrincipalAngle>(name: nameof(Angle), caption: "Angle", categoryCaption: "Duck", unit: "");

    /// <summary>
    /// Profile height and width describe the cross-section, separately from the run length above.
    /// </summary>
    public IExchangePropertyDescription<Length> ProfileHeight { get; } =
        new ExchangePropertyDescription<Length>(name: nameof(ProfileHeight), caption: "Profile height", categoryCaption: "Duck", unit: "");

    public IExchangePropertyDescription<Length> ProfileWidth { get; } =
        new ExchangePropertyDescription<Length>(name: nameof(ProfileWidth), caption: "Profile width", categoryCaption: "Duck", unit: "");

    /// <summary>
    /// Same placement property and category as the diffuser family.
    /// </summary>
    public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
        new ExchangePropertyDescription<TransformationMatrix>(name: nameof(Transformation), caption: "Coordinates and orientation", categoryCaption: "Graphic element", unit: "");

    public DuckVentilationEquipmentDefinition() => Initialize();

    protected override string FamilyName => "Duck";
}
