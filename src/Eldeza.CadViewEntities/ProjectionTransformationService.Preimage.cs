using System;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public sealed partial class ProjectionTransformationService
{
    /// <summary>
    /// The model point on the ground plane (Z = 0) that the transformation lays onto the drawing's
    /// point: the drawing point's X and Y solved back through the transformation of the model's X and
    /// Y axes; its own Z is ignored. Without the projection it is the drawing point on the ground. A
    /// camera that sees the ground plane edge-on gives no such point; the drawing point is then taken
    /// back through the camera and laid on the ground.
    /// </summary>
    public Position3D GetPreimageWithZeroZ(in Position3D position)
    {
        Position3D origin = Transform(Position3D.Zero);
        Position3D xImage = Transform(new Position3D(ValueObjectsAccess.Meter.FromMeter(1), Meter.Zero, Meter.Zero));
        Position3D yImage = Transform(new Position3D(Meter.Zero, ValueObjectsAccess.Meter.FromMeter(1), Meter.Zero));

        double ox = ValueObjectsAccess.Meter.ValueInMeter(origin.X);
        double oy = ValueObjectsAccess.Meter.ValueInMeter(origin.Y);
        double ax = ValueObjectsAccess.Meter.ValueInMeter(xImage.X) - ox;
        double ay = ValueObjectsAccess.Meter.ValueInMeter(xImage.Y) - oy;
        double bx = ValueObjectsAccess.Meter.ValueInMeter(yImage.X) - ox;
        double by = ValueObjectsAccess.Meter.ValueInMeter(yImage.Y) - oy;
        double determinant = ax * by - bx * ay;

        if (Math.Abs(determinant) < 1e-9)
        {
            Position3D turnedBack = InverseCameraRotation(in position);
            return new Position3D(turnedBack.X, turnedBack.Y, Meter.Zero);
        }

        double dx = ValueObjectsAccess.Meter.ValueInMeter(position.X) - ox;
        double dy = ValueObjectsAccess.Meter.ValueInMeter(position.Y) - oy;
        return new Position3D(
            ValueObjectsAccess.Meter.FromMeter((dx * by - bx * dy) / determinant),
            ValueObjectsAccess.Meter.FromMeter((ax * dy - dx * ay) / determinant),
            Meter.Zero);
    }
}
