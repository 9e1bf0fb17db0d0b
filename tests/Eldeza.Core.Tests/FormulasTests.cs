/*
 * Exercises three geometry helpers. PlaneProjectionFinder moves each polyline vertex along the
 * plane normal onto the plane, TriangleHelper.PointInTriangle tests a point against a triangle,
 * and CircleBy3PointsFinder yields a circle's radius and a matrix placed at its centre, or returns
 * false for collinear points. P builds a point in metres, and Rounded rounds each coordinate to 9
 * decimals so floating error cannot break exact equality.
 */
using System;
using System.Linq;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Formulas;
using Xunit;

namespace Eldeza.Core.Tests;

public sealed class FormulasTests
{
    private static Position3D P(double x, double y, double z) => new(x.FromMeter(), y.FromMeter(), z.FromMeter());

    private static Position3D[] Rounded(Polyline3D polyline) =>
        polyline.Vertices.Select(v => P(Math.Round(v.X.ValueInMeter(), 9), Math.Round(v.Y.ValueInMeter(), 9), Math.Round(v.Z.ValueInMeter(), 9))).ToArray();

    [Fact]
    public void PlaneProjectionFinder_MovesEachVertexAlongTheNormalOntoThePlane()
    {
        var polyline = new Polyline3D([P(5, 2, 3), P(-1, 4, 7)]);

        // A normal along Z takes the other branch of the in-plane axes.
        var ontoZ = new PlaneProjectionFinder(new Plane3D(P(0, 0, 1), new Vector3(0, 0, 2))).GetProjection(polyline);
        // The plane x = 1 with an X normal keeps y and z and sets x to 1, so (5,2,3) becomes
        // (1,2,3).
        var ontoX = new PlaneProjectionFinder(new Plane3D(P(1, 9, 9), new Vector3(1, 0, 0))).GetProjection(polyline);

        Assert.Equal([P(5, 2, 1), P(-1, 4, 1)], Rounded(ontoZ));
        Assert.Equal([P(1, 2, 3), P(1, 4, 7)], Rounded(ontoX));
    }

    [Fact]
    public void PointInTriangle_IsTrueOnlyForAPointInsideAllThreeEdges()
    {
        var (a, b, c) = (P(0, 0, 0), P(4, 0, 0), P(0, 4, 0));

        Assert.True(TriangleHelper.PointInTriangle(P(1, 1, 0), a, b, c));
        // (3,3) has x + y = 6 > 4, beyond the hypotenuse; (-1,1) lies left of edge a-c.
        Assert.False(TriangleHelper.PointInTriangle(P(3, 3, 0), a, b, c));
        Assert.False(TriangleHelper.PointInTriangle(P(-1, 1, 0), a, b, c));
    }

    [Fact]
    public void CircleBy3PointsFinder_FindsTheCentreRadiusAndTurnOrFailsOnALine()
    {
        // (3,2), (2,3) and (1,2) are all 1 m from (2,2), giving centre (2,2,0) and radius 1.
        Assert.True(CircleBy3PointsFinder.TryFind(P(3, 2, 0), P(2, 3, 0), P(1, 2, 0), out var circle));
        // All three points lie on the line along (1,1,1).
        Assert.False(CircleBy3PointsFinder.TryFind(P(0, 0, 0), P(1, 1, 1), P(2, 2, 2), out _));

        var matrix = circle.TransformationMatrix;
        Assert.Equal(1, circle.Radius.Meter.ValueInMeter(), 9);
        Assert.Equal(P(2, 2, 0), matrix.Translation);
        // The X axis points from the centre to the first point, (3,2) - (2,2) = (1,0,0); the
        // points run counterclockwise seen from +Z, giving Z = (0,0,1).
        Assert.Equal((new Vector3(1, 0, 0), new Vector3(0, 0, 1)), (matrix.XAxis(), matrix.ZAxis()));
    }
}
