/*
 * Renders a 3D position as localized coordinate text. It combines the millimeter unit label with
 * X, Y and Z, each converted from meters to millimeters and rounded to three decimals.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Position3DToStringConverter
    : ToStringConverter<Position3D>
{
    protected override string ConvertInner(Position3D position3D)
        => Strings.Position3DCoordinates(
            Strings.Mm,
            Format(position3D.X),
            Format(position3D.Y),
            Format(position3D.Z)
        );

    /// <summary>
    /// For example, 0.0005 m is 0.5 mm and prints "0.5". A value of -0.0000001 m rounds to "0", not
    /// "-0".
    /// </summary>
    private static string Format(Meter meter)
        => meter.ValueInMillimeter().ToString("0.###;-0.###;0");
}
