/*
 * Checks LineIntersectionHelper on lines in the z = 0 plane: rays must meet ahead of both starts,
 * and coinciding lines count only for the "or coincide" check. It also checks that
 * TransformationMatrixStruct.GetNormalAlignedTransformation turns the Z axis onto a normal and
 * keeps the origin. At builds points in metres, and X and Y are unit vectors.
 */
using System;
using Eldeza.Geometry;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.Geometry: where two rays meet; lines that meet in one point versus lines that coincide; a matrix turned onto a normal.
/// </summary>
public sealed class GeometryTests
{
    private static readonly Vector3 X = new(1, 0, 0), Y = new(0, 1, 0);

    [Fact]
    public void Two_rays_meet_only_ahead_of_both_starts()
    {
        // A ray from the origin along X and one from (1,-1) along Y meet at (1,0), ahead of both
        // starts.
        Assert.Equal(At(1, 0), LineIntersectionHelper.GetSingleIntersectionPointForTwoRays(At(0, 0), X, At(1, -1), Y));
        // The lines through (0,0) along X and through (1,1) along Y still meet at (1,0), because
        // lines, unlike rays, extend both ways.
        Assert.True(LineIntersectionHelper.AreLinesIntersect(At(0, 0), X, At(1, 1), Y));
        // As rays they would meet at (1,0), behind the second start at (1,1), so the call throws.
        Assert.Throws<InvalidOperationException>(() => LineIntersectionHelper.GetSingleIntersectionPointForTwoRays(At(0, 0), X, At(1, 1), Y));
    }

    [Fact]
    public void Coinciding_lines_count_as_meeting_but_not_in_a_single_point()
    {
        // Both lines are the x axis, one running the other way, and that counts as coinciding.
        Assert.True(LineIntersectionHelper.AreLinesIntersectOrCoincide(At(0, 0), X, At(5, 0), new Vector3(-2, 0, 0)));
        Assert.False(LineIntersectionHelper.AreLinesIntersect(At(0, 0), X, At(5, 0), X));
        // y = 0 and y = 1 are parallel and distinct, so the lines neither meet nor coincide.
        Assert.False(LineIntersectionHelper.AreLinesIntersectOrCoincide(At(0, 0), X, At(0, 1), X));
    }

    [Fact]
    public void A_matrix_aligned_to_a_normal_turns_its_z_axis_onto_it_and_keeps_its_origin()
    {
        // Identity axes placed at (1,2).
        var matrix = new TransformationMatrixStruct(At(1, 2), X, Y, new Vector3(0, 0, 1));

        var turned = matrix.GetNormalAlignedTransformation(X);
        var reversed = matrix.GetNormalAlignedTransformation(new Vector3(0, 0, -1));

        Assert.True(turned.ZAxis().Equals(X, 1e-9));
        // Turning Z onto X is a quarter turn about Y, which carries the old X axis to (0,0,-1).
        Assert.True(turned.XAxis().Equals(new Vector3(0, 0, -1), 1e-9));
        Assert.Equal(At(1, 2), turned.Translation);
        // A reversed normal flips Z to (0,0,-1).
        Assert.True(reversed.ZAxis().Equals(new Vector3(0, 0, -1), 1e-9));
    }

    private static Position3D At(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));
}
