/*
 * Defines the diffuser family as four typed exchange descriptions. Length is held as Distance, the
 * two end equivalent diameters are held as Length, and a placement transform sits in the Graphic
 * element group. All are assigned by initializers before the constructor calls Initialize.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("86b2d1de-8bd9-4c55-83f9-b695b7479406")]
public sealed class DiffuserVentilationEquipmentDefinition : FamilyDefinitionBase
{
    /// <summary>
    /// The key comes from nameof, so it follows the property name, here Length. The value type is
    /// Distance, while the diameters below use the Length value object, written fully qualified.
    /// </summary>
    public IExchangePropertyDescription<Distance> Length { get; } = new ExchangePropertyDescription<Distance>(nameof(Length), "Length", "Diffuser", "");

    public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length> FirstEndEquivalentDiameter { get; } =
        new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length>(nameof(FirstEndEquivalentDiameter), "First end equivalent diameter", "Diffuser", "");

    public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length> SecondEndEquivalentDiameter { get; } =
        new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length>(nameof(SecondEndEquivalentDiameter), "Second end equivalent diameter", "Diffuser", "");

    /// <summary>
    /// The transform is grouped under Graphic element rather than Diffuser, with the label
    /// Coordinates and orientation.
    /// </summary>
    public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
        new ExchangePropertyDescription<TransformationMatrix>(nameof(Transformation), "Coordinates and orientation", "Graphic element", "");

    public DiffuserVentilationEquipmentDefinition() => Initialize();

    protected override string FamilyName => "Diffuser";
}
