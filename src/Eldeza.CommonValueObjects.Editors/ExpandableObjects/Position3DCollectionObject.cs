/*
 * Holds one Position3D element of a collection as a local mutable copy, so edits to X, Y or Z
 * replace that copy instead of writing to a property description. GetValue returns the current
 * copy. ToString shows the three coordinates in millimetres, in the same way as Position3DObject.
 * A null coordinate shows as an empty string.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.StringFormatUtils;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

public sealed class Position3DCollectionObject : CollectionObjectBase<Position3D>
{
    /// <summary>
    /// Replaced whole on every edit, because a Position3D is rebuilt from its three coordinates.
    /// </summary>
    private Position3D _position3D;

    public Position3DCollectionObject(Position3D position3D)
    {
        _position3D = position3D;
    }

    public Meter? XCoordinate
    {
        get => _position3D.X;
        set
        {
            // Null input is ignored and the previous X is kept; the Y and Z setters follow the
            // same rule.
            if (value == null)
            {
                return;
            }

            var newValue = value.Value;
            // For example, (1 m, 2 m, 3 m) with X set to 5 m becomes (5 m, 2 m, 3 m).
            _position3D = new Position3D(newValue, _position3D.Y, _position3D.Z);
        }
    }

    public Meter? YCoordinate
    {
        get => _position3D.Y;
        set
        {
            if (value == null)
            {
                return;
            }

            var newValue = value.Value;
            _position3D = new Position3D(_position3D.X, newValue, _position3D.Z);
        }
    }

    public Meter? ZCoordinate
    {
        get => _position3D.Z;
        set
        {
            if (value == null)
            {
                return;
            }

            var newValue = value.Value;
            _position3D = new Position3D(_position3D.X, _position3D.Y, newValue);
        }
    }

    public override Position3D GetValue() => _position3D;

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

        // Up to three decimals in millimetres, and a rounded zero prints as "0"; 0.0004 mm prints
        // "0".
        return ValueObjectsAccess.Meter.ValueInMillimeter(meter.Value).ToString("0.###;-0.###;0");
    }
}
