/*
 * Checks three routing rules with hand-built values. Round builds a round connection from a
 * diameter, three matrix axes and an x position, and CanConnect turns both matrices into
 * quaternions before calling Geometry.ConnectionPointsHelper.CanConnect. The tests expect three
 * results: connections meet only when facing each other with equal sizes; a sequence finder joins
 * facing ends directly with zero joint elements, except when the end is an incut connection; and
 * SystemProductsComparer puts the no-system product first and orders the rest as s2 before S10.
 */
using System;
using System.Linq;
using System.Threading;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.AutomaticTraceRouting.Implementation;
using Eldeza.CadTraceRouting.Common;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.AutomaticTraceRouting.Implementation and Eldeza.CadTraceRouting.Common: the rules automatic routes rest on: which connections meet, when two ends join with no fitting,
/// and the order trace systems are offered in.
/// </summary>
public sealed class AutomaticTraceRoutesRulesTests
{
    private static readonly Vector3 X = new(1, 0, 0), Y = new(0, 1, 0), Z = new(0, 0, 1);

    private static ConnectionPointParameters Round(double diameter, Vector3 x, Vector3 y, Vector3 z, double px = 0)
    {
        // Width and height get the same size with an Ellipse profile, so the connection is round;
        // px shifts it along X, so px = 3 puts it 3 m from the origin.
        var size = Length.CreateOrThrow(Meter.FromMeter(diameter));
        return new(new TransformationMatrix(new Position3D(Meter.FromMeter(px), Meter.FromMeter(0), Meter.FromMeter(0)), x, y, z),
            PipeProfileType.Ellipse, size, size, 0);
    }

    private static bool CanConnect(ConnectionPointParameters first, ConnectionPointParameters second)
    {
        // Each quaternion is built from its own connection's matrix and passed by ref, as the
        // helper's signature requires.
        var (firstOrientation, secondOrientation) = (UnitQuaternion.Create(first.Matrix), UnitQuaternion.Create(second.Matrix));
        return Geometry.ConnectionPointsHelper.CanConnect(first, ref firstOrientation, second, ref secondOrientation);
    }

    [Fact]
    public void Connections_meet_only_facing_each_other_with_equal_sizes()
    {
        // The first pair has opposite first and third axes 3 m apart with equal 0.2 m sizes and
        // meets. The second repeats the same axes at both ends, and the third differs in size;
        // both are expected to fail.
        Assert.True(CanConnect(Round(0.2, -Z, Y, X), Round(0.2, Z, Y, -X, 3)));
        Assert.False(CanConnect(Round(0.2, -Z, Y, X), Round(0.2, -Z, Y, X, 3)));
        Assert.False(CanConnect(Round(0.2, -Z, Y, X), Round(0.3, Z, Y, -X, 3)));
    }

    [Fact]
    public void Facing_ends_join_with_no_fitting_unless_one_cuts_into_a_trace_side_on()
    {
        var finder = new ConcurrentJointElementsSequencesFinder(new ConcurrentJointElementSelector(),
            new RouteTraceInfo(default, JointElementsCatalog.Empty, null!, null!, null!, null!));
        var start = new ConnectionForJointElement(default, Round(0.2, -Z, Y, X));
        var end = Round(0.2, Z, Y, -X, 3);
        // incut reuses end as both of its connection values, with two 1 m distances and the final
        // flag true; no sequence is expected for it.
        var incut = new ConnectionForJointElement(default, end, end, Distance.CreateOrThrow(Meter.FromMeter(1)),
            Distance.CreateOrThrow(Meter.FromMeter(1)), null, true);

        var direct = finder.FindSequences(new(start, new ConnectionForJointElement(default, end)), ConstantSet.Create<ProductId>(), CancellationToken.None);

        // Exactly one sequence, holding zero joint elements: the two ends join directly.
        Assert.Equal(0, Assert.Single(direct).Count);
        Assert.Empty(finder.FindSequences(new(start, incut), ConstantSet.Create<ProductId>(), CancellationToken.None));
    }

    [Fact]
    public void Trace_systems_are_ordered_none_first_then_by_name_with_numbers()
    {
        CategorizedProduct System(string name) => new(new RepositoryObjectId(new(Guid.NewGuid()), new(Guid.NewGuid())), "", name);
        // RepositoryObjectId.Empty labelled "No system" is the no-system entry.
        var none = new CategorizedProduct(RepositoryObjectId.Empty, "", "No system");

        // Sorted with SystemProductsComparer, then projected to Data, which holds the name.
        var ordered = new[] { System("S10"), none, System("s2") }.OrderBy(p => p, new SystemProductsComparer()).Select(p => p.Data);

        Assert.Equal(new[] { "No system", "s2", "S10" }, ordered);
    }
}
