/*
 * Covers the view clip reference's representation and grip editing, and a slope leader's drawing.
 * The first test builds clip data from the grip positions ClipGripEdit computes for a three-point
 * contour and a 3 m height. It lets the project's representation factory make the representation
 * and checks that the grips come back at those positions, in order. Two tests then drive
 * ClipGripEdit.Apply by grip index. The leader test draws into a recording host and checks the
 * slope sign's points. Facade builds interface objects from name-value pairs, so each test lists
 * exactly the properties the code under test reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Leaders;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.Container.Implementation;
using Eldeza.EventBroker;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's view clip reference and leader representations: a clip reference's representation as the project's factory
/// makes it, with its grips; the rules its grips move the clip by; a slope leader drawn on the host stand-in.
/// </summary>
public sealed class ViewRepresentationsLeadersAndStampsTests : IDisposable
{
    /// <summary>
    /// A fresh folder name per test class instance; only the factory test opens a project on it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    private static readonly Length Height = Length.CreateOrThrow(Meters(3));

    /// <summary>
    /// A right triangle in the Z 0 plane with corners (0,0), (4,0) and (4,2) m.
    /// </summary>
    private static readonly ConstantList<Position3D> Contour = ConstantList.Create(Point(0, 0, 0), Point(4, 0, 0), Point(4, 2, 0));

    [Fact]
    public async Task The_project_s_factory_makes_a_clip_reference_s_representation_with_vertex_edge_and_pan_grips_at_its_grip_positions()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // These positions both go into the clip data and are the list the representation's grips
        // are later compared with.
        var positions = ClipGripEdit.GetPositions(Contour, Height);
        // The second argument is null, and the facade answers only the listed properties; any
        // other read throws.
        var data = new ViewClipReferenceData([CachelessDataCacheEntry.FromData(new InstanceId(NewId()), new GripGroup(positions.AsReadOnly()))], null!,
            Facade<IViewClipReference>(("SourceViewId", new ViewId(NewId())), ("Transformation", TransformationMatrix.Identity),
                ("ContentTransformation", TransformationMatrix.Identity), ("BaseContour", (IReadOnlyList<Position3D>)Contour.AsReadOnly()), ("Height", Height)));
        var entry = CachelessDataCacheEntry.FromData<IViewClipReferenceData>(new InstanceId(NewId()), data);
        var factory = new Factory<IConcurrentRepresentationFactory>().Create(project);
        // These facades hold no values, so any call on them throws.
        var context = new RepresentationCreationContext(Facade<IConcurrentProductInstanceLayerProvider>(), Facade<IConcurrentClipSourceBlockProvider>(),
            Facade<IConcurrentTableReferenceBlockPreparerFactory>(), Facade<IConcurrentDocumentationRegisterBlockPreparerFactory>(),
            Facade<IConcurrentTableInStampLayoutWriter>(), Facade<IConcurrentJointElementGripsProvider>());

        Assert.True(factory.TryCreateViewRepresentation(View(), entry, context, out var representation));
        var clip = Assert.IsType<ViewClipReferenceRepresentation>(representation);
        clip.InvalidateCadParts(default);
        var grips = clip.SubGetCustomGripPoints(default, TransformationMatrix.Identity).ToList();

        // By index, 0 to 5 are plain grips, 6 to 11 edge grips and the last one the pan grip. The
        // tests below show that index 1 moves a bottom vertex, 3 only the height, 6 an edge and 12
        // pans, so this contour has 13 grips.
        Assert.Equal(positions.Count, grips.Count);
        Assert.All(grips.Take(6), grip => Assert.IsType<DefaultCustomGripData>(grip));
        Assert.All(grips.Skip(6).Take(6), grip => Assert.IsType<ClipEdgeCustomGripData>(grip));
        Assert.IsType<ClipPanContentCustomGripData>(grips[^1]);
        Assert.Equal(positions.ToList(), grips.Select(grip => grip.Grip.Location).ToList());
        // The box covers the contour's 0..4 by 0..2 m footprint raised by the 3 m height.
        Assert.Equal(new BoundingBox3D(Point(4, 2, 3), Point(0, 0, 0)), clip.GetBoundBox());
    }

    [Fact]
    public void A_dragged_bottom_vertex_moves_only_its_vertex_and_a_raised_top_grip_only_the_height()
    {
        var shift = new SpaceVector(Meters(1), Meters(1), Meter.Zero);

        // Grip 1 moves contour vertex 1 by the shift, (4,0,0) + (1,1,0) = (5,1,0), and the other
        // two vertices stay.
        var vertex = ClipGripEdit.Apply(Contour, Height, TransformationMatrix.Identity, 1, shift);
        // Grip 3 raised 1 m leaves the contour as it is and turns the height from 3 into 4.
        var top = ClipGripEdit.Apply(Contour, Height, TransformationMatrix.Identity, 3, new SpaceVector(Meter.Zero, Meter.Zero, Meters(1)));

        Assert.Equal([Point(0, 0, 0), Point(5, 1, 0), Point(4, 2, 0)], vertex.Contour.ToList());
        Assert.Equal(ClipGripEditKind.ResizeContour, vertex.Kind);
        Assert.Equal(Contour.ToList(), top.Contour.ToList());
        Assert.Equal(Meters(4), top.Height.Meter);
    }

    [Fact]
    public void An_edge_grip_moves_both_its_ends_and_the_pan_grip_moves_only_the_content()
    {
        var shift = new SpaceVector(Meters(0), Meters(-1), Meter.Zero);

        // Grip 6 moves both ends of the edge from vertex 0 to vertex 1, so (0,0,0) and (4,0,0) go
        // to y -1 while (4,2,0) stays.
        var edge = ClipGripEdit.Apply(Contour, Height, TransformationMatrix.Identity, 6, shift);
        // Grip 12 pans: the contour stays, and the shift goes into the content transformation,
        // which then sends the origin to (0,-1,0).
        var pan = ClipGripEdit.Apply(Contour, Height, TransformationMatrix.Identity, 12, shift);

        Assert.Equal([Point(0, -1, 0), Point(4, -1, 0), Point(4, 2, 0)], edge.Contour.ToList());
        Assert.Equal(ClipGripEditKind.PanContent, pan.Kind);
        Assert.Equal(Contour.ToList(), pan.Contour.ToList());
        Assert.Equal(Point(0, -1, 0), ((TransformationMatrixStruct)pan.ContentTransformation).Transform(Position3D.Zero));
        // Index 13 is one past the last grip and is rejected.
        Assert.Throws<ArgumentOutOfRangeException>(() => ClipGripEdit.Apply(Contour, Height, TransformationMatrix.Identity, 13, shift));
    }

    [Theory]
    [InlineData(LeaderDisplayMode.Right, 1500)]
    [InlineData(LeaderDisplayMode.Left, 500)]
    public void A_slope_leader_draws_its_slope_sign_from_its_position_toward_the_side_it_is_drawn_to(LeaderDisplayMode mode, double signX)
    {
        // Every property the leader drawing reads must be listed here, because Facade throws on
        // any other.
        var leader = Facade<ISlopeLeader>(("DisplayMode", mode), ("TextHeight", Length.CreateOrThrow(Meters(0.0025))),
            ("IndentAroundText", Distance.CreateOrThrow(Meters(0.001))), ("HasFrame", false), ("HideBackground", Wipeout.None),
            ("HasExtensionLine", false), ("Text", null), ("IdOfBoundProductInstance", ProductInstanceId.Empty),
            ("Position", new Position2D(Meters(1), Meters(2))), ("ExtensionLinePosition", new Position2D(Meters(1), Meters(2))), ("PositionHeight", Meter.Zero));
        var data = Facade<ILeaderGraphicData<ISlopeLeader>>(("Facade", leader), ("BoundInstanceData", null), ("Grips", Array.Empty<IDataCacheEntry<GripGroup>>()),
            ("BoundInstanceTransformation", TransformationMatrix.Identity));
        // The view answers only a document scale of 100 and a null projection matrix.
        var view = CachelessDataCacheEntry.FromData(new InstanceId(NewId()), Facade<ISpaceDwgViewData>(("DocumentScale", new PositiveScalar(100)), ("ProjectionTransformationMatrix", null)));
        // PositionsAsTheyAre hands back the leader's own positions, so the drawn points follow
        // directly from Position (1, 2) m.
        var representation = new SlopeLeaderViewRepresentation(Facade<IConcurrentEventPublisher>(), new PositionsAsTheyAre(),
            CachelessDataCacheEntry.FromData(new InstanceId(NewId()), data), view);
        var host = new RecordingWorldDraw();

        // The geometry is built with 1000, and the expected points put (1, 2) m at (1000, 2000),
        // which is 1000 units per meter.
        representation.DrawViewRepresentation(new GiWorldDraw(host, new GiWorldGeometry(host, new PositiveScalar(1000)), DummyLineTypeToObjectIdConverter.Instance),
            default, GripOffsetsProvider<ICustomGripData>.Empty, EntityDrawContext.DwgExport());

        var sign = Assert.Single(host.Primitives, primitive => primitive.Kind == "Polyline");
        // The sign runs from the side point to the leader position, then to a point 250 above the
        // side point.
        Assert.Equal([new CadPoint3D(signX, 2000, 0), new CadPoint3D(1000, 2000, 0), new CadPoint3D(signX, 2250, 0)], sign.Points);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Wraps a number of meters as a Meter.
    /// </summary>
    private static Meter Meters(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    private static Position3D Point(double x, double y, double z) => new(Meters(x), Meters(y), Meters(z));

    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    /// <summary>
    /// The view facade holds no values, so any property read on it throws.
    /// </summary>
    private static IDataCacheEntry<IDwgViewData> View() =>
        (IDataCacheEntry<IDwgViewData>)CachelessDataCacheEntry.FromData(new InstanceId(NewId()), Facade<ISpaceDwgViewData>());

    /// <summary>
    /// An object of the interface answering the named properties with the given values; any other call fails.
    /// </summary>
    private static T Facade<T>(params (string Name, object? Value)[] values)
    {
        // DispatchProxy.Create needs Answering to be a non-sealed class with a public
        // parameterless constructor.
        var facade = DispatchProxy.Create<T, Answering>();
        ((Answering)(object)facade!).Values = values.ToDictionary(value => "get_" + value.Name, value => value.Value);
        return facade;
    }

    public class Answering : DispatchProxy
    {
        /// <summary>
        /// Starts empty, so a proxy made without values throws on every call.
        /// </summary>
        public Dictionary<string, object?> Values { get; set; } = [];

        /// <summary>
        /// Every interface member called on the proxy arrives here by its method name.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            Values.TryGetValue(targetMethod!.Name, out var value) ? value : throw new InvalidOperationException($"{targetMethod.Name} was not to be called.");
    }

    /// <summary>
    /// A leader not bound to any instance, in a plan view: its global positions are its own.
    /// </summary>
    private sealed class PositionsAsTheyAre : IConcurrentLeaderGlobalPositionProvider
    {
        /// <summary>
        /// All three transformations are ignored.
        /// </summary>
        public LeaderPositionParameters GetGlobalPositions(ILeaderBase leader, in TransformationMatrixStruct boundInstanceTransformation,
            in TransformationMatrixStruct worldTransformation, in TransformationMatrixStruct cameraTransformation) =>
            new(leader.Position, leader.ExtensionLinePosition, leader.PositionHeight);
    }
}
