/*
 * Checks cutting a mesh across a slab, plus two mesh and position comparers. The shared rectangle
 * runs from x = 0 to 3, and CutFrom1To2 removes the slab from x = 1 to 2 along +X. The part before
 * the slab stays as the head, and the part after it is moved back by the cut length to form the
 * tail.
 */
using Eldeza.Mesh;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

using Mesh = Eldeza.Mesh.Mesh;

public sealed class MeshTests
{
    private static Position3D P(double x, double y, double z) => new(x.FromMeter(), y.FromMeter(), z.FromMeter());

    // A 3 m by 1 m rectangle along X, two triangles sharing the 0–2 diagonal.
    private static readonly Mesh Rectangle = new(
        [P(0, 0, 0), P(3, 0, 0), P(3, 1, 0), P(0, 1, 0)],
        [0, 1, 2, 0, 2, 3]);

    /// <summary>
    /// Direction +X, cut start at 1 m, cut length 1 m.
    /// </summary>
    private static readonly MeshCuttingParameters CutFrom1To2 =
        new(new Vector3(1, 0, 0), 1d.FromMeter(), Distance.CreateOrThrow(1d.FromMeter()));

    [Fact]
    public void Cut_KeepsTheHeadBeforeTheSlabAndShiftsTheTailAfterItBack()
    {
        var result = Rectangle.Cut(CutFrom1To2);

        var head = BoundingBox3D.Create(result.HeadMesh.Vertices);
        var tail = BoundingBox3D.Create(result.TailMesh.Vertices);
        Assert.Equal((0d, 1d), (head.Min.X.ValueInMeter(), head.Max.X.ValueInMeter()));
        // The tail, originally from x = 2 to 3, lands at x = 1 to 2 after the shift.
        Assert.Equal((1d, 2d), (tail.Min.X.ValueInMeter(), tail.Max.X.ValueInMeter()));
        // The crossing on the shared diagonal is made once for both triangles: 2 corners + 3 crossings.
        Assert.Equal(5, result.HeadMesh.Vertices.Count);
        // Nine face indices, so the head's five vertices form three triangles.
        Assert.Equal(9, result.HeadMesh.Faces.Count);
    }

    [Fact]
    public void BoundingBoxForCutMesh_CoversTheHeadAndTheShiftedTail()
    {
        var box = Rectangle.BoundingBoxForCutMesh(CutFrom1To2);

        // The head's 0 to 1 and the shifted tail's 1 to 2 together span 0 to 2.
        Assert.Equal((0d, 2d), (box.Min.X.ValueInMeter(), box.Max.X.ValueInMeter()));
    }

    [Fact]
    public void Cut_WithZeroLength_GivesTheWholeMeshAsHead()
    {
        // A zero length removes nothing: the head is the very same instance and the tail has no
        // faces.
        var result = Rectangle.Cut(CutFrom1To2 with { CutLength = Distance.Zero });

        Assert.Same(Rectangle, result.HeadMesh);
        Assert.Empty(result.TailMesh.Faces);
    }

    [Fact]
    public void FuzzyMeshComparer_TakesVerticesWithinEpsilonAsEqual()
    {
        var comparer = new FuzzyMeshComparer(Distance.CreateOrThrow(0.001.FromMeter()));
        Mesh Moved(double dx) => new([P(dx, 0, 0), P(1, 0, 0), P(0, 1, 0)], [0, 1, 2]);

        // A vertex 0.9 mm away is within the 1 mm epsilon, while one 1.1 mm away is not.
        Assert.True(comparer.Equals(Moved(0), Moved(0.0009)));
        Assert.False(comparer.Equals(Moved(0), Moved(0.0011)));
    }

    [Fact]
    public void PositionEqualityComparer_ComparesPositionsRoundedToHundredthsOfAMillimetre()
    {
        var comparer = new PositionEqualityComparer();

        // Both coordinates round to 1.23456 m, that is, to hundredths of a millimetre.
        Assert.True(comparer.Equals(P(1.234561, 0, 0), P(1.234564, 0, 0)));
        // These coordinates straddle the midpoint 1.234565, so they round to 1.23456 and 1.23457.
        Assert.False(comparer.Equals(P(1.2345649, 0, 0), P(1.2345651, 0, 0)));
    }
}
