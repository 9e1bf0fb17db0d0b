/*
 * Turns a SpaceVector into display text. Each of X, Y and Z is a length in metres; Format converts
 * it to millimetres, and the three texts fill the localized 3D coordinates template with the
 * millimetre unit name.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpaceVectorToStringConverter
    : ToStringConverter<SpaceVector>
{
    /// <summary>
    /// Like a 3D position: all three components in millimetres, rounded to three decimals.
    /// </summary>
    protected override string ConvertInner(SpaceVector spaceVector)
        => Strings.Position3DCoordinates(
            Strings.Mm,
            Format(spaceVector.X),
            Format(spaceVector.Y),
            Format(spaceVector.Z)
        );

    /// <summary>
    /// The value keeps at most three decimals, e.g. 1234.5678 mm gives 1234.568. The third format
    /// section makes a value that rounds to zero, such as -0.0002, show as 0 rather than -0.
    /// </summary>
    private static string Format(Meter meter)
        => meter.ValueInMillimeter().ToString("0.###;-0.###;0");
}
