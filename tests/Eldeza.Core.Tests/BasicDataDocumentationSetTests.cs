/*
 * Checks three parts of basic documentation data: ranking views within a documentation subtype and
 * moving one up, sorting stamp pages into reading order, and rejecting clip contours that repeat a
 * vertex or touch themselves. Each test builds its inputs from scratch through small helpers that
 * mint view ids and planar points.
 */
using System;
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ModelsRepository.BasicData's documentation set order, stamp page order and clip contour checks.
/// </summary>
public sealed class BasicDataDocumentationSetTests
{
    /// <summary>
    /// Every view the tests mint shares this one model id, so views differ only in their object id.
    /// </summary>
    private static readonly ModelId Model = new(Guid.NewGuid());

    private static ViewId View() => new(new RepositoryObjectId(Model, new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// Points lie in the z = 0 plane, with coordinates given in meters.
    /// </summary>
    private static Position3D P(double x, double y) => new(x.FromMeter(), y.FromMeter(), 0.0.FromMeter());

    [Fact]
    public void A_view_moves_up_within_its_subtype_and_the_first_one_cannot()
    {
        ViewId a = View(), b = View(), c = View();
        var builder = new DocumentationSetOrderBuilder();
        // Views are added out of rank order, so the expected sequence a, b, c can only come from
        // Build sorting by the rank number.
        builder.Add(c, DocumentationSubtype.MainSetSheet, 3);
        builder.Add(a, DocumentationSubtype.MainSetSheet, 1);
        builder.Add(b, DocumentationSubtype.MainSetSheet, 2);
        DocumentationSetOrder order = builder.Build();

        // Moving c up swaps it with b, its predecessor at rank 2, which gives a, c, b. View a
        // holds rank 1 and has nothing above it.
        Assert.True(order.TryMoveUp(c, out var moved));
        Assert.Equal(new[] { a, c, b }, moved.AsEnumerable());
        Assert.False(order.TryMoveUp(a, out _));
        Assert.False(order.IsLastInSubtype(View()));
    }

    [Fact]
    public void Stamp_pages_run_top_to_bottom_by_rows_then_left_to_right()
    {
        StampPageKey Key(double x, double y) =>
            new(StampRole.Main, ValueObjectsAccess.Meter.FromMillimeter(x), ValueObjectsAccess.Meter.FromMillimeter(y), new ModelObjectId(Guid.Empty), 1);
        // Each page has its own height, so each forms its own row and x plays no part here: y 500
        // comes first, then 420, then 390.
        StampPageKey[] pages = [Key(300, 390), Key(200, 420), Key(100, 500)];

        var ordered = StampPageOrder.Sort(new ReadOnlyList<StampPageKey>(pages), k => k);

        Assert.Equal(new[] { pages[2], pages[1], pages[0] }, ordered);
    }

    [Fact]
    public void A_repeated_vertex_and_a_touching_edge_make_a_contour_invalid()
    {
        Assert.True(ClipContourGeometry.IsValidContour(new ReadOnlyList<Position3D>([P(0, 0), P(2, 0), P(2, 2), P(0, 2)])));
        // The vertex (2,0) appears twice in a row, which forms an edge of zero length.
        Assert.True(ClipContourGeometry.TryGetContourValidationError(
            new ReadOnlyList<Position3D>([P(0, 0), P(2, 0), P(2, 0), P(0, 2)]), out var repeated));
        Assert.Equal(ClipContourValidationError.ZeroLengthEdge, repeated);
        // The vertex (2,0) rests on the first edge, from (0,0) to (4,0), without crossing it, and
        // that contact alone makes the contour self-intersecting.
        Assert.True(ClipContourGeometry.TryGetContourValidationError(
            new ReadOnlyList<Position3D>([P(0, 0), P(4, 0), P(4, 4), P(2, 0), P(0, 4)]), out var touching));
        Assert.Equal(ClipContourValidationError.SelfIntersecting, touching);
    }
}
