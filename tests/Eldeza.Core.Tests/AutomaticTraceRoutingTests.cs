using Eldeza.AutomaticTraceRouting.Implementation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// 191: the straight lengths that carry a route's remaining displacement along its free directions.
/// </summary>
public sealed class AutomaticTraceRoutingTests
{
    private static readonly Vector3 X = new(1, 0, 0), Y = new(0, 1, 0), Z = new(0, 0, 1);

    [Fact]
    public void Independent_directions_get_the_one_set_of_lengths_and_none_when_the_target_is_off_their_span()
    {
        var finder = new ConcurrentStraightElementLengthsFinder();

        Assert.True(finder.TryFind(ConstantList.Create(X, Y), new Vector3(2, 3, 0), out var lengths));
        Assert.Equal(new[] { 2.0, 3.0 }, new[] { lengths[0], lengths[1] });
        Assert.False(finder.TryFind(ConstantList.Create(X, Y), new Vector3(2, 3, 1), out _));
        Assert.False(finder.TryFind(ConstantList.Create(X, Y), new Vector3(-2, 3, 0), out _));
    }

    [Fact]
    public void Dependent_directions_get_the_shortest_non_negative_lengths()
    {
        var finder = new ConcurrentStraightElementLengthsFinder();

        Assert.True(finder.TryFind(ConstantList.Create(X, Z, X), new Vector3(4, 0, 1), out var lengths));
        Assert.Equal(3, lengths.Count);
        Assert.Equal(5.0, lengths[0] + lengths[1] + lengths[2], 6);
        Assert.Equal(1.0, lengths[1], 6);
    }
}
