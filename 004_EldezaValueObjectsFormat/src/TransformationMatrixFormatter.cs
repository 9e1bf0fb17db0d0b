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

        // The axes are the rotation's columns, read as Rz·Ry·Rx: Y from the X axis's Z, then X and Z.
        var xAxis = transformationMatrix.XAxis;
        var xRotation = Math.Atan2(transformationMatrix.YAxis.Z, transformationMatrix.ZAxis.Z);
        var yRotation = Math.Asin(Math.Clamp(-xAxis.Z, -1d, 1d));
        var zRotation = Math.Atan2(xAxis.Y, xAxis.X);
        var translation = transformationMatrix.Translation;
        var position = Strings.Position3DCoordinates(Strings.Mm, Millimeters(translation.X), Millimeters(translation.Y), Millimeters(translation.Z));

        return Strings.Transformation(position, Degrees(xRotation), Degrees(yRotation), Degrees(zRotation));
    }

    private static string Millimeters(Meter meter) => string.Format(ValueObjectsFormatter.CommonFormat, meter.ValueInMillimeter());

    private static string Degrees(double radians) => string.Format(ValueObjectsFormatter.CommonFormat, radians * 180d / Math.PI);
}
