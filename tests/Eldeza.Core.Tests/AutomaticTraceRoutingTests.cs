/*
 * Checks two parts of automatic routing. ConcurrentStraightElementLengthsFinder is asked for
 * non-negative straight lengths along given directions that add up to a target displacement: with
 * independent directions the answer is unique or absent, and with a repeated direction the test
 * expects the shortest total. JointElementGeometryVariationsAttacher,
 * ConcurrentJointElementSelector and JointElementsSequence are then checked on a 90-degree elbow.
 * The elbow attaches only to a connection of its own size and gives 16 next nodes, copies
 * differing only by placement are selected once, and a one-elbow sequence places the elbow at the
 * start and turns the route from x to y.
 */
using Eldeza.AutomaticTraceRouting.Implementation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.AutomaticTraceRouting.Implementation: the straight lengths that carry a route's remaining displacement along its free directions.
/// </summary>
public sealed class AutomaticTraceRoutingTests
{
    private static readonly Vector3 X = new(1, 0, 0), Y = new(0, 1, 0), Z = new(0, 0, 1);

    [Fact]
    public void Independent_directions_get_the_one_set_of_lengths_and_none_when_the_target_is_off_their_span()
    {
        var finder = new ConcurrentStraightElementLengthsFinder();

        // X and Y span the z = 0 plane: (2, 3, 0) needs 2 along X and 3 along Y.
        Assert.True(finder.TryFind(ConstantList.Create(X, Y), new Vector3(2, 3, 0), out var lengths));
        Assert.Equal(new[] { 2.0, 3.0 }, new[] { lengths[0], lengths[1] });
        // (2, 3, 1) has a Z part that no direction covers, and (-2, 3, 0) would need a negative
        // length along X, so both fail.
        Assert.False(finder.TryFind(ConstantList.Create(X, Y), new Vector3(2, 3, 1), out _));
        Assert.False(finder.TryFind(ConstantList.Create(X, Y), new Vector3(-2, 3, 0), out _));
    }

    [Fact]
    public void Dependent_directions_get_the_shortest_non_negative_lengths()
    {
        var finder = new ConcurrentStraightElementLengthsFinder();

        // X is given twice, so the 4 along X can be split between the two X lengths; the test
        // therefore checks only the total, 4 + 1 = 5, and the Z length, 1.
        Assert.True(finder.TryFind(ConstantList.Create(X, Z, X), new Vector3(4, 0, 1), out var lengths));
        Assert.Equal(3, lengths.Count);
        // Precision 6 compares to six decimal places.
        Assert.Equal(5.0, lengths[0] + lengths[1] + lengths[2], 6);
        Assert.Equal(1.0, lengths[1], 6);
    }
}

/// <summary>
/// Eldeza.AutomaticTraceRouting.Implementation: the joint elements a route can go on with from a connection: turned to it, once per allowed turn.
/// </summary>
public sealed class AutomaticTraceRoutingAttachmentTests
{
    /// <summary>
    /// Round connection of the given diameter at (px, py, 0) with the given axes.
    /// </summary>
    private static Eldeza.ModelsRepository.BasicData.ConnectionPointParameters Round(double diameter, Vector3 x, Vector3 y, Vector3 z, double px = 0, double py = 0)
    {
        var meter = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter;
        var size = Length.CreateOrThrow(meter.FromMeter(diameter));
        return new(new TransformationMatrix(new Position3D(meter.FromMeter(px), meter.FromMeter(py), meter.FromMeter(0)), x, y, z),
            Eldeza.ModelsRepository.DataProvider.PipeProfileType.Ellipse, size, size, 0);
    }

    [Fact]
    public void An_elbow_goes_on_from_a_connection_of_its_size_turned_a_quarter_and_from_no_other()
    {
        var (x, y, z) = (new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
        // The elbow turns by Angle.HalfPi (90°). Its From end is at the origin with axes z, y, -x,
        // its To end is at (0.3, 0.3, 0) with axes x, -z, y, and both ends are 0.2 m.
        var elbow = new Eldeza.Geometry.Axes.JointElement(new(new(new(System.Guid.NewGuid()), new(System.Guid.NewGuid()))), Angle.HalfPi,
            Round(0.2, z, y, -x), Round(0.2, x, -z, y, 0.3, 0.3), Distance.Zero);
        var attacher = new JointElementGeometryVariationsAttacher(ConstantList.Create(
            new Eldeza.AutomaticTraceRouting.DataDefinition.TypedJointElement(Eldeza.Geometry.Axes.JointElementType.Elbow, elbow)));

        // The start connection has axes -z, y, x, opposite to the elbow's From end in the first
        // and third axes, so the two can meet.
        var next = System.Linq.Enumerable.ToList(attacher.AttachViaFromSide(new ConnectionPointNode(Round(0.2, -z, y, x))));

        // 16 results are expected, each with zero X in its direction, so every way out is
        // perpendicular to X; one of them points along y.
        Assert.Equal(16, next.Count);
        Assert.All(next, node => Assert.Equal(0, node.NormalizedDirection.X, 9));
        Assert.Contains(next, node => node.NormalizedDirection.Equals(y, 1e-9));
        // A 0.3 m connection meets neither 0.2 m end of the elbow, so nothing is attached.
        Assert.Empty(attacher.AttachViaFromSide(new ConnectionPointNode(Round(0.3, -z, y, x))));
    }

    [Fact]
    public void Elbows_that_differ_only_by_placement_are_selected_once()
    {
        var (x, y, z) = (new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
        // Local factory in which From is always 0.2 m and only the To diameter varies, so
        // Elbow(0.3) is a reducing elbow.
        Eldeza.Geometry.Axes.JointElement Elbow(double toDiameter) => new(new(new(new(System.Guid.NewGuid()), new(System.Guid.NewGuid()))),
            Angle.HalfPi, Round(0.2, z, y, -x), Round(toDiameter, x, -z, y, 0.3, 0.3), Distance.Zero);
        var elbow = Elbow(0.2);
        // moved is the same elbow transformed by a matrix with axes y, -x, z at (5, 7, 0): rotated
        // and shifted, but the same shape.
        var moved = elbow.Transform(new TransformationMatrix(Round(0.2, y, -x, z, 5, 7).Position, y, -x, z));
        var reducingElbow = Elbow(0.3);

        // Of the three inputs, elbow and moved share a geometry and reducingElbow does not.
        var selected = new ConcurrentJointElementSelector().SelectDistinctByGeometry(new[] { elbow, moved, reducingElbow });

        Assert.Equal(2, selected.Count);
        // The first element of each geometry is kept in input order, so elbow is kept rather than
        // moved.
        Assert.Equal(new[] { elbow, reducingElbow }, new[] { selected[0], selected[1] });
    }

    [Fact]
    public void A_sequence_lines_its_elbow_up_from_the_start_and_goes_on_along_the_elbows_turn()
    {
        var (x, y, z) = (new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
        // Here the elbow sits away from the origin, with From at (4, 4, 0) and To at (4.3, 4.3,
        // 0), so the sequence has to move it to the start.
        var elbow = new Eldeza.Geometry.Axes.JointElement(new(new(new(System.Guid.NewGuid()), new(System.Guid.NewGuid()))), Angle.HalfPi,
            Round(0.2, z, y, -x, 4, 4), Round(0.2, x, -z, y, 4.3, 4.3), Distance.Zero);
        var attacher = new JointElementGeometryVariationsAttacher(ConstantList.Create(
            new Eldeza.AutomaticTraceRouting.DataDefinition.TypedJointElement(Eldeza.Geometry.Axes.JointElementType.Elbow, elbow)));
        // The start is at (1, 0, 0) with axes -z, y, x, the same facing arrangement as in the
        // first elbow test.
        var start = Round(0.2, -z, y, x, 1, 0);
        // Takes the attachment variation whose direction is y.
        var turned = System.Linq.Enumerable.First(attacher.AttachViaFromSide(new ConnectionPointNode(start)), node => node.NormalizedDirection.Equals(y, 1e-9));

        // The sequence runs from start through the turned elbow node to an end connection at (2,
        // 2, 0); 1 and 0 are the integers passed with those two nodes.
        var sequence = new JointElementsSequence(start, new ConnectionPointNodeInfo(turned, 1),
            new ConnectionPointNodeInfo(new ConnectionPointNode(Round(0.2, z, y, -y, 2, 2)), 0));
        // Moves the aligned elbow so that its start-facing connection lands on the start position.
        var placed = sequence.AlignedJointElements[0].ChangePositionForStartFacingConnection(start.Position);

        Assert.Equal(1, sequence.Count);
        Assert.True(sequence.AttachmentConnections[0].NormalizedDirection.Equals(x, 1e-9));
        Assert.True(sequence.AttachmentConnections[1].NormalizedDirection.Equals(y, 1e-9));
        Assert.True(placed.TypedJointElement.JointElement.From.Position.DistanceTo(start.Position).Equals(Distance.Zero, Distance.Epsilon));
        Assert.True(placed.EndFacingConnection.Direction.Equals(y, 1e-9));
        // The elbow's From-to-To offset of (0.3, 0.3, 0), moved to start at (1, 0, 0), puts the
        // far end at (1.3, 0.3, 0).
        Assert.True(placed.EndFacingConnection.Position.DistanceTo(Round(0.2, x, y, z, 1.3, 0.3).Position).Equals(Distance.Zero, Distance.Epsilon));
    }
}
