using System;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsFormat;

/// <summary>
/// The text of a transformation: its position in millimetres and its rotations about X, Y and Z in
/// degrees.
/// </summary>
public static class TransformationMatrixFormatter
{
    public static string Format(TransformationMatrix transformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(transformationMatrix);

        // The rotation is read as Rz·Ry·Rx.
        EulerAngles.Extract(transformationMatrix, out Angle xRotation, out Angle yRotation, out Angle zRotation);
        var translation = transformationMatrix.Translation;
        var position = Strings.Position3DCoordinates(Strings.Mm, Millimeters(translation.X), Millimeters(translation.Y), Millimeters(translation.Z));

        return Strings.Transformation(position, Degrees(xRotation.Radians), Degrees(yRotation.Radians), Degrees(zRotation.Radians));
    }

    private static string Millimeters(Meter meter) => string.Format(ValueObjectsFormatter.CommonFormat, meter.ValueInMillimeter());

    private static string Degrees(double radians) => string.Format(ValueObjectsFormatter.CommonFormat, radians * 180d / Math.PI);
}
