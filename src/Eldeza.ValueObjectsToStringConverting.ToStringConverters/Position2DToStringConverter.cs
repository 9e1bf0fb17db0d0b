/*
 * Renders a 2D position as localized coordinate text. The text is built from the millimeter unit
 * label and the X and Y values, each converted from meters to millimeters.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Position2DToStringConverter
    : ToStringConverter<Position2D>
{
    protected override string ConvertInner(Position2D position2D)
        => Strings.Position2DCoordinates(
            Strings.Mm,
            Format(position2D.X),
            Format(position2D.Y)
        );

    /// <summary>
    /// For example, 1.2345 m is 1234.5 mm and prints as "1234.5". Digits past the third decimal are
    /// rounded, and trailing zeros are dropped.
    /// </summary>
    private static string Format(Meter meter)
        => meter.ValueInMillimeter().ToString("0.###;-0.###;0");
}
