/*
 * Wraps a nullable Position3D held by a property description so X, Y and Z can be edited as
 * separate meter fields. Getters read the base class cache, which follows the description's
 * ValueChanged event. Each setter builds a whole new Position3D and writes it to the description.
 * Until the description raises ValueChanged, the getters keep returning the old value. ToString
 * shows all three coordinates in millimetres.
 */
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.StringFormatUtils;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

public sealed class Position3DObject : SingleObjectBaseStruct<Position3D>
{
    public Position3DObject(IPropertyDescription propertyDescription, Position3D? value)
        : base(propertyDescription, value)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
    }

    public Meter? XCoordinate
    {
        get => GetCachedObject()?.X;
        set
        {
            // Null input is ignored, so a coordinate cannot be cleared here.
            if (value == null)
            {
                return;
            }

            Meter newValue = value.Value;

            // The first lambda keeps Y and Z from the cached value; the second is used when
            // nothing is cached. Setting X to 4 m on an empty value stores (4 m, 0 m, 0 m).
            SetDescriptionObjectOrPartiallyDefault(
                updatedObject => new Position3D(newValue, updatedObject.Y, updatedObject.Z),
                () => new Position3D(newValue, Meter.Zero, Meter.Zero));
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

            // Only Y changes; a cached (1 m, 2 m, 3 m) with Y set to 7 m becomes (1 m, 7 m, 3 m).
            SetDescriptionObjectOrPartiallyDefault(
                updatedObject => new Position3D(updatedObject.X, newValue, updatedObject.Z),
                () => new Position3D(Meter.Zero, newValue, Meter.Zero));
        }
    }

    public Meter? ZCoordinate
    {
        get => GetCachedObject()?.Z;
        set
        {
            if (value == null)
            {
                return;
            }

            Meter newValue = value.Value;

            // With nothing cached, setting Z to 3 m stores (0 m, 0 m, 3 m).
            SetDescriptionObjectOrPartiallyDefault(
                updatedObject => new Position3D(updatedObject.X, updatedObject.Y, newValue),
                () => new Position3D(Meter.Zero, Meter.Zero, newValue));
        }
    }

    public override string ToString()
    {
        return Strings.Position3DCoordinates(
            Strings.Mm,
            Format(XCoordinate),
            Format(YCoordinate),
            Format(ZCoordinate));
    }

    private static string Format(Meter? meter)
    {
        if (meter == null)
        {
            return string.Empty;
        }

        // A null coordinate formats as an empty string, so an empty position shows the unit label
        // with blank values.
        return ValueObjectsAccess.Meter.ValueInMillimeter(meter.Value).ToString("0.###;-0.###;0");
    }
}
