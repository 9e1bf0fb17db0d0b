using Eldeza.CadViewEntities;
using Prisarix.CadInterop;
using Prisarix.CadInterop.CustomGrip;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The arrow an axis's end grip shows in the world: its tip ahead of the grip along the axis.
/// </summary>
public sealed partial class AxisCustomGripData
{
    /// <summary>
    /// Draws the arrow of an arrow tip grip, <see cref="ArrowGripSize"/> pixels long, as two
    /// triangles from the tip back to the grip point and to either side of it; other grips show
    /// only their viewport look.
    /// </summary>
    public override void GripWorldDraw(
        IGiWorldDraw giWorldDraw,
        ObjectId entityId,
        GripDrawType drawType,
        Position3D? cursorPoint,
        Meter metersInPixel)
    {
        Guard.ThrowIf.Argument.IsNull(giWorldDraw);

        if (IsViewportSpecificGraphics)
        {
            return;
        }

        var direction = _axisDirection.NormalizeIfNotZero();
        var side = Vector3.ZAxis.CrossProduct(direction).NormalizeIfNotZero();
        var length = ArrowGripSize * metersInPixel;
        var gripPoint = GripPoint;
        var tip = Shift(gripPoint, direction, length);
        DrawArrow(
            giWorldDraw,
            giWorldDraw.Geometry(),
            tip,
            gripPoint,
            Shift(gripPoint, side, length / 2),
            Shift(gripPoint, side, -1 * (length / 2)),
            gripPoint);
    }

    private static Position3D Shift(Position3D point, Vector3 direction, Meter length) =>
        point + new SpaceVector(direction.X * length, direction.Y * length, direction.Z * length);
}
