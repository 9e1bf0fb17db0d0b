/*
 * Checks that a connection point realigned by a reference connection takes the reference frame,
 * turned so the connection keeps its own direction and its own position.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

public class BasicDataRootTests
{
    [Fact]
    public void A_connection_aligned_by_another_takes_its_frame_turned_onto_its_own_direction_and_keeps_its_place()
    {
        var size = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(0.2));
        var place = new Position3D(ValueObjectsAccess.Meter.FromMeter(1), ValueObjectsAccess.Meter.FromMeter(2), ValueObjectsAccess.Meter.FromMeter(3));
        // The frame's Z axis is (1,0,0), which is the direction the aligned result is expected to
        // keep, while the reference frame is plain identity.
        var victim = new ConnectionPointParameters(
            new TransformationMatrix(place, new Vector3(0, 0, -1), new Vector3(0, 1, 0), new Vector3(1, 0, 0)),
            PipeProfileType.Ellipse, size, size, 0);
        var reference = new ConnectionPointParameters(TransformationMatrix.Identity, PipeProfileType.Ellipse, size, size, 0);

        var aligned = victim.AlignOrientationByOtherConnection(reference);

        // Rotation goes through floating-point math, so the axes are compared with a 1e-9
        // tolerance instead of exactly.
        Assert.True(aligned.Direction.Equals(new Vector3(1, 0, 0), 1e-9));
        // The Y axis matches both inputs here, so the turn from the reference frame leaves it at
        // (0,1,0).
        Assert.True(aligned.Matrix.YAxis.Equals(new Vector3(0, 1, 0), 1e-9));
        Assert.Equal(place, aligned.Position);
    }
}
