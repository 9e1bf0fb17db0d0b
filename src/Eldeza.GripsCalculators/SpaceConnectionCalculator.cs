using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.GripsCalculators;

/// <summary>
/// Grip calculator of one profile. The outline lies in the connection's XY plane with its height
/// along X and its width along Y (as <see cref="ProfileContour"/> builds it); each grip is given
/// by its direction in half heights (X) and half widths (Y) from the origin.
/// </summary>
internal sealed class SpaceConnectionCalculator : ISpaceConnectionCalculator
{
    private static readonly Meter MinimalSize = Meter.Epsilon;

    private readonly (int X, int Y)[] _gripDirections;

    public SpaceConnectionCalculator(params (int X, int Y)[] gripDirections)
    {
        Guard.ThrowIf.Argument.IsNull(gripDirections, nameof(gripDirections));
        _gripDirections = gripDirections;
    }

    public IEnumerable<Position3D> GetCornerGrips(ConnectionPointParameters parameters)
    {
        var halfHeight = ValueObjectsAccess.Meter.ValueInMeter(parameters.Height.Meter) / 2;
        var halfWidth = ValueObjectsAccess.Meter.ValueInMeter(parameters.Width.Meter) / 2;

        return _gripDirections
            .Select(direction => parameters.Matrix.Transform(ToPosition(direction.X * halfHeight, direction.Y * halfWidth)))
            .ToArray();
    }

    public bool TryGetParameters(ConnectionPointParameters parameters, int gripIndex, SpaceVector shift, out ConnectionPointParameters newParameters)
    {
        newParameters = default;

        if (gripIndex == 0)
        {
            newParameters = parameters.ChangeTranslation(parameters.Position + shift);
            return true;
        }

        if (gripIndex < 0 || gripIndex > _gripDirections.Length)
            return false;

        var matrix = parameters.Matrix;
        var (directionX, directionY) = _gripDirections[gripIndex - 1];
        var height = ValueObjectsAccess.Meter.ValueInMeter(parameters.Height.Meter);
        var width = ValueObjectsAccess.Meter.ValueInMeter(parameters.Width.Meter);

        // The shift along the connection's own axes; only the axes the grip stands out on change.
        var shiftVector = new Vector3(
            ValueObjectsAccess.Meter.ValueInMeter(shift.X),
            ValueObjectsAccess.Meter.ValueInMeter(shift.Y),
            ValueObjectsAccess.Meter.ValueInMeter(shift.Z));
        var localShiftX = directionX == 0 ? 0 : shiftVector.DotProduct(matrix.XAxis.Normalize());
        var localShiftY = directionY == 0 ? 0 : shiftVector.DotProduct(matrix.YAxis.Normalize());

        // The grip moves, the opposite one stays: the size is their span, the centre their middle.
        var movedX = directionX * height / 2 + localShiftX;
        var movedY = directionY * width / 2 + localShiftY;
        var oppositeX = -directionX * height / 2;
        var oppositeY = -directionY * width / 2;

        var newHeight = directionX == 0 ? height : Math.Abs(movedX - oppositeX);
        var newWidth = directionY == 0 ? width : Math.Abs(movedY - oppositeY);
        if (newHeight < ValueObjectsAccess.Meter.ValueInMeter(MinimalSize) || newWidth < ValueObjectsAccess.Meter.ValueInMeter(MinimalSize))
            return false;

        var centre = matrix.Transform(ToPosition(
            directionX == 0 ? 0 : (movedX + oppositeX) / 2,
            directionY == 0 ? 0 : (movedY + oppositeY) / 2));

        newParameters = new ConnectionPointParameters(
            new TransformationMatrix(centre, matrix.XAxis, matrix.YAxis, matrix.ZAxis),
            parameters.Profile,
            Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(newWidth)),
            Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(newHeight)),
            parameters.AlignmentSlotCount);
        return true;
    }

    private static Position3D ToPosition(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), Meter.Zero);
}
