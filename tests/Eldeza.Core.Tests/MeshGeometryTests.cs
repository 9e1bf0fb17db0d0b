/*
 * Checks the projection of triangulated meshes onto a plane and the helpers around it. Project
 * turns the triangles that face the plane into closed outlines: it merges faces that touch, drops
 * outlines lying inside others and skips triangles facing away. Normals follow the winding order,
 * the position comparer uses a per-axis tolerance, and the projecting transformer moves mesh
 * vertices and polylines. Square builds two-triangle squares, and its first parameter lets a
 * second square's indices follow the first square's four vertices.
 */
using System;
using System.Linq;
using Eldeza.MeshGeometry;
using Eldeza.MeshGeometry.TriangulatedMeshToolkit;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

public sealed class MeshGeometryTests
{
    private static Position3D P(double x, double y, double z) => new(x.FromMeter(), y.FromMeter(), z.FromMeter());

    /// <summary>
    /// The XY plane through the origin with a +Z normal, which is the target plane of every
    /// projection here.
    /// </summary>
    private static readonly Plane3D XyPlane = new(Position3D.Zero, new Vector3(0, 0, 1));

    // A square facing +Z, from (offset, offset) to (offset + size, offset + size), at height z.
    private static (Position3D[] Vertices, int[] Faces) Square(double offset, double size, double z, int first = 0) => (
        [P(offset, offset, z), P(offset + size, offset, z), P(offset + size, offset + size, z), P(offset, offset + size, z)],
        [first, first + 1, first + 2, first, first + 2, first + 3]);

    /// <summary>
    /// Each fact gets a fresh projector from the factory.
    /// </summary>
    private static ITriangulatedMeshToPlaneProjector Projector() => new ConcurrentTriangulatedMeshToPlaneProjectorFactory().Create();

    [Fact]
    public void Project_GivesTheClosedOutlineOfAFrontFacingMeshWithoutItsDiagonal()
    {
        var (vertices, faces) = Square(0, 2, 1);

        var outlines = Projector().Project(new TriangulatedMesh3D(vertices, faces), XyPlane);

        Assert.Equal(1, outlines.Count);
        var outline = outlines[0];

        Assert.True(outline.IsClosed);
        // Four corners plus the first one repeated to close the loop; the shared diagonal adds no
        // vertex of its own.
        Assert.Equal(5, outline.Vertices.Count);
        Assert.Equal(vertices.ToHashSet(), outline.Vertices.ToHashSet());
    }

    [Fact]
    public void Project_DropsAnOutlineLyingInsideAnother()
    {
        var outer = Square(0, 4, 0);
        // A 1 m square inside the 4 m one, raised to z = 1; first: 4 moves its indices past the
        // outer square's four vertices.
        var inner = Square(1, 1, 1, first: 4);

        // The inner square's outline falls within the outer one, so only the outer outline
        // remains.
        var outlines = Projector().Project(new TriangulatedMesh3D([.. outer.Vertices, .. inner.Vertices], [.. outer.Faces, .. inner.Faces]), XyPlane);

        Assert.Equal(1, outlines.Count);
        var outline = outlines[0];
        Assert.Equal(outer.Vertices.ToHashSet(), outline.Vertices.ToHashSet());
    }

    [Fact]
    public void Project_GivesOneOutlineForTwoFacesAtDifferentHeightsThatMeetInTheProjection()
    {
        var upper = Square(0, 2, 1);
        // A second 2 m square at z = 0 that shares the edge x = 2 with the upper square once
        // projected.
        Position3D[] lower = [P(2, 0, 0), P(4, 0, 0), P(4, 2, 0), P(2, 2, 0)];

        // Indices 4 to 7 address lower, which follows upper's four vertices.
        var outlines = Projector().Project(new TriangulatedMesh3D([.. upper.Vertices, .. lower], [.. upper.Faces, 4, 5, 6, 4, 6, 7]), XyPlane);

        Assert.Equal(1, outlines.Count);
        var outline = outlines[0];
        Assert.True(outline.IsClosed);
        // Compared as distinct X, Y pairs, because the heights differ and the same point can
        // appear more than once.
        Assert.Equal(new[] { (0d, 0d), (0d, 2d), (2d, 0d), (2d, 2d), (4d, 0d), (4d, 2d) },
            outline.Vertices.Select(v => (v.X.ValueInMeter(), v.Y.ValueInMeter())).Distinct().OrderBy(v => v));
    }

    [Fact]
    public void Project_IgnoresTrianglesFacingAwayFromThePlane()
    {
        var (vertices, faces) = Square(0, 2, 1);

        // Reversing the indices flips every triangle's winding, so both triangles face away and
        // nothing is projected.
        Assert.True(Projector().Project(new TriangulatedMesh3D(vertices, faces.AsEnumerable().Reverse().ToArray()), XyPlane).IsEmpty);
    }

    [Fact]
    public void Normals_FollowTheRightHandWindingAndAreZeroForADegenerateTriangle()
    {
        // The second triangle has all three points on the X axis, so its area and normal are zero.
        var mesh = new TriangulatedMesh3D([P(0, 0, 0), P(2, 0, 0), P(0, 2, 0), P(4, 0, 0)], [0, 1, 2, 0, 1, 3]);

        // The winding (0,0) → (2,0) → (0,2) runs counter-clockwise seen from +Z, which gives the
        // unit normal +Z.
        Assert.Equal([new Vector3(0, 0, 1), Vector3.Zero], mesh.Normals);
    }

    [Fact]
    public void Position3DComparer_MatchesPositionsWithinTheMeterEpsilonOnEachAxis()
    {
        var comparer = new Position3DComparer();

        // A 0.05 mm difference on X falls within the tolerance, so the positions compare as equal.
        Assert.Equal(0, comparer.Compare(P(1, 2, 3), P(1.00005, 2, 3)));
        // A 1 mm difference on Z lies beyond the tolerance, so the positions differ.
        Assert.Equal(1, comparer.Compare(P(1, 2, 3), P(1, 2, 3.001)));
        // Compared with an object that is not a position, here a string, the comparer returns 1.
        Assert.Equal(1, comparer.Compare(P(1, 2, 3), "(1; 2; 3)"));
    }

    [Fact]
    public void ProjectingMeshTransformer_RotatesMeshVerticesAndMovesPolylinesWithinThePlane()
    {
        // The view frame sits at (1, 2, 3), with its X axis along world +Y and its Y axis along
        // world −X.
        var view = new TransformationMatrix(P(1, 2, 3), new Vector3(0, 1, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 1));
        var transformer = new ProjectingMeshTransformer(view, XyPlane);

        // Both results are disposable and are released at the end of the fact.
        using var vertices = transformer.TransformMeshVertices([P(1, 0, 5)]);
        using var polyline = transformer.TransformPolyline(new Polyline3D([P(0, 1, 0)]));

        // A mesh vertex is only rotated: (1, 0, 5) turns a quarter about Z to (0, 1, 5), with no
        // translation.
        Assert.Equal([P(0, 1, 5)], vertices);
        // The polyline point is shifted within the plane by the frame origin's X and Y, so (0, 1,
        // 0) becomes (1, 3, 0) and its height stays 0.
        Assert.Equal([P(1, 3, 0)], polyline);
    }
}
