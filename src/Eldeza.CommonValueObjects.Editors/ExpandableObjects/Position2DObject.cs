/*
 * Wraps a nullable Position2D held by a property description so the editor can show X and Y as
 * separate meter fields. Reads come from the base class cache. Writes build a new Position2D and
 * hand it to the description through the base class. The cache follows the description's
 * ValueChanged event. ToString renders both coordinates in millimetres through a resource format
 * string.
 */
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.StringFormatUtils;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

public sealed class Position2DObject : SingleObjectBaseStruct<Position2D>
{
    public Position2DObject(IPropertyDescription propertyDescription, Position2D? value)
        : base(propertyDescription, value)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
    }

    public Meter? XCoordinate
    {
        get => GetCachedObject()?.X;
        set
        {
            // A null input is ignored, so the stored position stays as it was.
            if (value == null)
            {
                return;
            }

            Meter newValue = value.Value;

            // With no stored position, Y starts at Meter.Zero; setting X to 2 m on an empty value
            // stores (2 m, 0 m).
            SetDescriptionObjectOrPartiallyDefault(
                updatedObject => new Position2D(newValue, updatedObject.Y),
                () => new Position2D(newValue, Meter.Zero));
        }
    }

    public Meter? YCoordinate
    {
        get => GetCachedObject()?.Y;
        set
        {
            if (value == null)
            {
                return;
            }

            Meter newValue = value.Value;

            SetDescriptionObjectOrPartiallyDefault(
                updatedObject => new Position2D(updatedObject.X, newValue),
                () => new Position2D(Meter.Zero, newValue));
        }
    }

    public override string ToString()
    {
        return Strings.Position2DCoordinates(
            Strings.Mm,
            Format(XCoordinate),
            Format(YCoordinate));
    }

    private static string Format(Meter? meter)
    {
        if (meter == null)
        {
            return string.Empty;
        }

        // A negative value that rounds to zero under three decimals falls into the third section
        // and prints "0" instead of "-0"; for example 1.23456 mm prints "1.235".
        return ValueObjectsAccess.Meter.ValueInMillimeter(meter.Value).ToString("0.###;-0.###;0");
    }
}
