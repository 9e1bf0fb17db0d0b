/*
 * Builds connection trees from stub parts whose points lie on the XY plane, and checks the main
 * line, bad roots and open points. Equipment answers the builder's point and length questions
 * straight from each Part. Build hands every part to ConnectionTreeBuilder with the identity
 * transformation and no incut points, so parts are linked only through their point positions.
 * MainLine runs MainLineFinder on the single good root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ConnectionTree;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Connection trees (Eldeza.ConnectionTree): trees grown from the system enters over touching connection points, the
/// roots refused, the open points, and the main line (the longest path from the root).
/// </summary>
public sealed class ConnectionTreeTests
{
    /// <summary>
    /// Enter parts also implement IEnter, and the tests expect them to be the roots.
    /// </summary>
    public interface IElement : IPredefinedFamilyFacade;

    public interface IEnter : IElement;

    /// <summary>An element: its points (tagged in order) and, for a duct, its length.</summary>
    private class Part(double? length, params (double X, double Y)[] points) : IElement
    {
        /// <summary>
        /// FamilyId and Id are fresh for each part, so every part is a distinct instance of its own
        /// family.
        /// </summary>
        public FamilyId FamilyId { get; } = new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        public ProductInstanceId Id { get; } = new(new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));
        /// <summary>
        /// Each read builds a new list and tags the points by index: the first point is tag 0, the
        /// next tag 1, and so on.
        /// </summary>
        public List<EquipmentConnectionPoint> Points => points.Select((p, i) => new EquipmentConnectionPoint((ConnectionPointTag)i, At(p.X, p.Y))).ToList();
        public double? Length => length;
    }

    /// <summary>
    /// An enter is a part with one point at (x, 0) and no length.
    /// </summary>
    private sealed class Enter(double x) : Part(null, (x, 0)), IEnter;

    /// <summary>
    /// One stub serves as both point provider and length provider.
    /// </summary>
    private sealed class Equipment : IConcurrentEquipmentConnectionPointsProvider, IConcurrentEquipmentLengthsProvider
    {
        public bool TryGetPoints(IPredefinedFamilyFacade facade, in TransformationMatrixStruct transformation, out List<EquipmentConnectionPoint> points)
        {
            // The transformation is ignored because points are already in world positions,
            // matching the identity transformation Build passes.
            points = ((Part)facade).Points;
            return true;
        }

        public List<EquipmentConnectionPoint> GetPointsOrThrow(IPredefinedFamilyFacade facade, in TransformationMatrixStruct transformation) => ((Part)facade).Points;

        /// <summary>
        /// Any call fails the test with InvalidOperationException.
        /// </summary>
        public Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<ConnectionPointTag> GetConnectionPointTagsOrThrow(System.Type familyFacadeType) =>
            throw new System.InvalidOperationException("The connection trees read no tags by facade type.");

        public bool TryGetLength(IPredefinedFamilyFacade facade, ConnectionPointTag startTag, ConnectionPointTag endTag, out Distance length)
        {
            // The length from a point to itself is zero; between two points it is the part's whole
            // length. Parts without a length, such as the tee and the enters, get 0 and a false
            // return.
            length = Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(startTag == endTag ? 0 : ((Part)facade).Length ?? 0));
            return ((Part)facade).Length is not null;
        }
    }

    private static Position3D At(double x, double y) => new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));

    /// <summary>
    /// Origin at zero and unit axes.
    /// </summary>
    private static readonly TransformationMatrix Identity = new(At(0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));

    private static ResultTrees Build(params Part[] parts) =>
        new ConnectionTreeBuilder<IElement, IEnter>(new Equipment()).Build(
            parts.Select(p => new InstanceForConnectionTreeBuilding<IElement>(p, p.Id, Identity)).ToList(),
            ConstantDictionary<ProductInstanceId, SurfaceIncutPoints>.Empty);

    /// <summary>
    /// Single throws unless the build yields exactly one good root.
    /// </summary>
    private static IReadOnlyList<DirectedConnectionTreeItem> MainLine(ResultTrees trees, Predicate<ProductInstanceId>? selector = null) =>
        new MainLineFinder(new Equipment()).FindMainLineByLength(trees.GoodRoots.Single(), selector);

    // A duct from the enter to a tee; the tee's trunk goes on to a 3 m duct, its branch to a 1 m one.
    private static readonly Enter Root = new(0);
    private static readonly Part DuctA = new(1, (0, 0), (1, 0));
    /// <summary>
    /// The tee's points are tagged 0 at (1, 0), where DuctA ends; 1 at (1.2, 0), where the trunk
    /// starts; and 2 at (1.1, 0.1), where the branch starts.
    /// </summary>
    private static readonly Part Tee = new(null, (1, 0), (1.2, 0), (1.1, 0.1));
    private static readonly Part Trunk = new(3, (1.2, 0), (4.2, 0));
    private static readonly Part Branch = new(1, (1.1, 0.1), (1.1, 1.1));

    [Fact]
    public void MainLineRunsFromTheRootAlongTheLongestPath()
    {
        // From the tee the trunk path is 3 m and the branch path 1 m, so the line follows the
        // trunk; DuctA adds 1 m to both.
        IReadOnlyList<DirectedConnectionTreeItem> line = MainLine(Build(Root, DuctA, Tee, Trunk, Branch));

        Assert.Equal(new[] { Root.Id, DuctA.Id, Tee.Id, Trunk.Id }, line.Select(i => i.ConnectionTreeItem.InstanceId));
        // The last item ends at the trunk's far point, reported as an equipment point tag.
        Assert.Equal(ConnectionPointKind.Equipment(ConnectionPointTag.TrunkEndPoint), line[^1].EndPoint);
    }

    [Fact]
    public void EqualPathsGoToTheChildOnTheFirstPoint()
    {
        // A 1 m trunk ties with the 1 m branch, and the tie goes to the child on the tee's point
        // 1, which comes before point 2.
        var shortTrunk = new Part(1, (1.2, 0), (2.2, 0));

        Assert.Equal(shortTrunk.Id, MainLine(Build(Root, DuctA, Tee, shortTrunk, Branch))[^1].ConnectionTreeItem.InstanceId);
    }

    [Fact]
    public void SelectorFiltersTheRootsChildrenAndALoneRootIsItsOwnLine()
    {
        // The selector rejects DuctA, the root's only child, and the line is then expected to be
        // empty, not just the root. A root with no parts attached forms a line of one item,
        // itself.
        Assert.Empty(MainLine(Build(Root, DuctA, Tee, Trunk, Branch), id => id != DuctA.Id));
        Assert.Equal(Root.Id, Assert.Single(MainLine(Build(Root))).ConnectionTreeItem.InstanceId);
    }

    /// <summary>
    /// Each layout name selects the part set built in the theory and the status that every bad root
    /// must carry.
    /// </summary>
    public static TheoryData<string, BuildingTreeStatus> BadLayouts => new()
    {
        { "two ducts at the enter", BuildingTreeStatus.ConnectionProblemInTree },
        { "a ring after the tee", BuildingTreeStatus.CycleInTree },
        { "an enter at each end", BuildingTreeStatus.MultipleRootsInTree },
    };

    [Theory]
    [MemberData(nameof(BadLayouts))]
    public void BadTreesRefuseTheirRoots(string layout, BuildingTreeStatus status)
    {
        // In the first layout two ducts both touch the enter's point at (0, 0). In the second a
        // ring joins the tee's points 1 and 2 through (2, 0) and (2, 1). The last puts a second
        // enter on DuctA's far end at (1, 0).
        Part[] parts = layout switch
        {
            "two ducts at the enter" => [Root, DuctA, new Part(1, (0, 0), (0, 1))],
            "a ring after the tee" => [Root, DuctA, Tee, new Part(1, (1.2, 0), (2, 0)), new Part(1, (1.1, 0.1), (2, 1)), new Part(1, (2, 0), (2, 1))],
            _ => [Root, DuctA, new Enter(1)],
        };

        ResultTrees trees = Build(parts);

        // No good root is expected, every bad root carries the theory's status, and Root is among
        // them.
        Assert.Equal(0, trees.GoodRoots.Count);
        Assert.All(trees.BadRoots.AsEnumerable(), bad => Assert.Equal(status, bad.Item2));
        Assert.Contains(trees.BadRoots.AsEnumerable(), bad => bad.Item1.InstanceId == Root.Id);
    }

    [Fact]
    public void OpenPointsOfAGoodTreeAreSystemBreaks()
    {
        // Each part maps to the identity transformation and the same string.
        var structure = new ConnectionTreeStructure(Build(Root, DuctA, Tee, Trunk, Branch),
            new[] { Root, DuctA, Tee, Trunk, Branch }.ToDictionary(p => p.Id, p => (Identity, "S1")));

        // The trunk's far end and the branch's far end touch nothing, so they are the two breaks.
        Assert.Equal(new HashSet<Position3D> { At(4.2, 0), At(1.1, 1.1) }, structure.SystemBreaks.AsEnumerable().Select(b => b.BreakPosition).ToHashSet());
    }

    [Fact]
    public void TwoInstancesOfOneFamilyStayTwoItems()
    {
        // Both items wrap the same DuctA facade but carry different instance ids, and the set
        // keeps both, so equality takes the instance id into account.
        var items = new HashSet<IConnectionTreeItem> { new ConnectionTreeItem(DuctA, [], DuctA.Id), new ConnectionTreeItem(DuctA, [], Trunk.Id) };

        Assert.Equal(2, items.Count);
    }
}
