/*
 * Tests that place instances and clip references in a fresh project through repository
 * transactions, then drive connection point, clip reference outline, grip, table reference and
 * custom option commands through the command client. SendSucceeding and Errors come from
 * ProjectCommands through a static using. Each test checks the transformations, outlines or option
 * descriptions read back from the repository, or the error text a refused command returns.
 * PlaceInstance and PlaceClipReference build the fixtures, and Outline and Option read results
 * back. Dispose deletes the per-test folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.Editor.Basic.Events.Griping;
using Eldeza.Editor.Basic.Events.Tables;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's connection point, view clip reference and custom option handlers answering the command
/// bus of a project opened in the started application.
/// </summary>
public sealed class EditorBasicReactorsHandlersPartDTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The placed instance starts with identity axes. Reversing the normal must keep X and negate
    /// Z. The quarter turn about the now reversed normal then moves X into the XY plane, giving X.x
    /// ≈ 0 and |X.y| ≈ 1, while Z.z stays -1.
    /// </summary>
    [Fact]
    public async Task A_connection_points_normal_is_reversed_and_then_turned_about_itself()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // The instance's product carries both a graphic model and a connection point, so the
        // reverse and rotate commands have a point to act on.
        var point = PlaceInstance(repository, withConnectionPoint: true);

        await SendSucceeding(client, new ReverseConnectionPointNormalCommand(point));
        var reversed = EditorBasicReactorsHandlersPartBTests.Transformation(repository, point);
        await SendSucceeding(client, new RotateConnectionPointAroundNormalCommand(point, Angle.HalfPi));
        var turned = EditorBasicReactorsHandlersPartBTests.Transformation(repository, point);

        Assert.Equal((Vector3.XAxis, -Vector3.ZAxis), (reversed.XAxis, reversed.ZAxis));
        // Rounding to 9 digits absorbs the floating error of a half-pi turn. Abs leaves the turn
        // direction unchecked.
        Assert.Equal((0, 1, -1), (Math.Round(turned.XAxis.X, 9), Math.Round(Math.Abs(turned.XAxis.Y), 9), Math.Round(turned.ZAxis.Z, 9)));
    }

    [Fact]
    public async Task A_normal_of_a_missing_instance_or_of_one_without_a_connection_point_is_not_reversed()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var plain = PlaceInstance(repository, withConnectionPoint: false);
        // The id keeps the model of `plain` but uses a fresh object id, so the model exists and
        // the instance does not.
        var missing = new ProductInstanceId(new RepositoryObjectId(plain.TopObjectId.ModelId, new ModelObjectId(Guid.NewGuid())));

        // `missing` is sent before `plain`, and the expected messages follow that order.
        var errors = new[] { await Errors(client, new ReverseConnectionPointNormalCommand(missing)), await Errors(client, new ReverseConnectionPointNormalCommand(plain)) };

        Assert.Equal([Strings.CannotAccessProductInstance, Strings.CannotAccessConnectionPoint], errors);
        // The Z axis of `plain` is still +Z, so the refused reversal changed nothing.
        Assert.Equal(Vector3.ZAxis, EditorBasicReactorsHandlersPartBTests.Transformation(repository, plain).ZAxis);
    }

    /// <summary>
    /// The clip reference is placed at (100, 0) with the local square (0,0) (10,0) (10,10) (0,10).
    /// The picked point (110, 10) is the local vertex (10, 10) shifted by 100 in X, so that vertex
    /// must be the one removed.
    /// </summary>
    [Fact]
    public async Task A_point_picked_on_a_placed_clip_reference_is_removed_from_its_outline()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var (clip, _) = PlaceClipReference(repository);

        await SendSucceeding(client, new RemovePointFromViewClipReferenceCommand(clip, Point(110, 10)));

        // Three of the four vertices remain, in their original order.
        Assert.Equal([Point(0, 0), Point(10, 0), Point(0, 10)], Outline(repository, clip));
    }

    [Fact]
    public async Task A_point_off_the_outline_or_on_a_family_that_is_no_clip_reference_leaves_the_outline_as_it_was()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var (clip, path) = PlaceClipReference(repository);

        // (10, 10) misses the outline because the outline is shifted by 100 in X. The second
        // command targets the view path family, which is not a clip reference.
        var errors = new[]
        {
            await Errors(client, new RemovePointFromViewClipReferenceCommand(clip, Point(10, 10))),
            await Errors(client, new AddPointToViewClipReferenceCommand(path, Point(105, 0))),
        };

        Assert.Equal([Strings.PointToRemoveNotFound, Strings.CannotAccessFamily], errors);
        // The outline still has all four vertices.
        Assert.Equal(4, Outline(repository, clip).Count);
    }

    [Fact]
    public async Task A_base_vertex_grip_of_a_placed_clip_reference_dragged_moves_that_vertex_of_its_outline()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var (clip, _) = PlaceClipReference(repository);
        // The drag moves the vertex by (2, 1, 0) metres.
        var offset = new SpaceVector(Meter.FromMeter(2), Meter.FromMeter(1), Meter.FromMeter(0));

        // The clip's grips are the server's (Eldeza.ModelsRepository.Graph.Adjusting's provider): the first is its outline's first base vertex.
        await SendSucceeding(client, new GripObjectMoveCommand(ConstantList.Create(new GripSpaceObjectMovedEventArgs(new ProductInstanceOrFamilyId(clip),
            default, offset, ConstantList.Create(new InstanceGrip(clip.AsUntyped(), 0, Point(0, 0), GripMode.ServerSideGrip))))));

        // Vertex 0 moves from (0, 0) to (0+2, 0+1) = (2, 1). The other three stay as they were.
        Assert.Equal([Point(2, 1), Point(10, 0), Point(10, 10), Point(0, 10)], Outline(repository, clip));
    }

    /// <summary>
    /// Both views are plain product dwg views, so the source is expected to be refused.
    /// </summary>
    [Fact]
    public async Task A_table_reference_to_a_view_that_is_no_table_view_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        ViewId source = default, target = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            source = access.NewProduct().NewView<IProductSpaceDwgView>().Id;
            target = access.NewProduct().NewView<IProductSpaceDwgView>().Id;
        }, TransactionDescription.AddingProduct));

        var error = await Errors(client, new InsertTableReferenceCommand(source, target, TransformationMatrix.Identity));

        Assert.Equal(Strings.CannotAccessSourceView, error);
    }

    [Fact]
    public async Task A_users_option_is_created_with_its_property_and_the_property_is_renamed()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // Takes the type definition id for string from the schema created on the application's
        // lifetime. It serves as the type of the option's property.
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(application.Lifetime).GetTypeDefinition(typeof(string)).TypeDefinitionId;

        var created = await client.ExecuteCommandAsync(new CreateCustomOptionCommand("Marks", [new CreateCustomOptionPropertyData("Mark", text)]))
            .WaitAsync(TimeSpan.FromSeconds(30));
        // This snapshot is taken before the update, so `option.Property` still reads "Mark" in the
        // assertion below.
        var option = Option(repository);
        // The assertions below show that the update's first string becomes the property's name and
        // its second the category.
        var updated = await client.ExecuteCommandAsync(new UpdatePropertyInCustomOptionCommand(option.PropertyId, option.Id,
            new UpdateCustomOptionPropertyData("Label", "Marking", "Shown on drawings", []))).WaitAsync(TimeSpan.FromSeconds(30));

        // Both commands must have produced an output.
        Assert.True(created.TryGetOutput(out _) && updated.TryGetOutput(out _));
        Assert.Equal((CustomOptionType.FromUser, "Mark"), (option.Type, option.Property));
        // Each Option call opens a fresh read connection and sees the updated property.
        Assert.Equal(("Label", "Marking"), (Option(repository).Property, Option(repository).Category));
    }

    /// <summary>
    /// Asserts that exactly one custom family description is named "Marks" and that it has exactly
    /// one property. It returns the option's id, type and the property's id, name and category.
    /// </summary>
    private static (InstanceId Id, CustomOptionType Type, DataValueFieldId PropertyId, string Property, string? Category) Option(IConcurrentRepository repository)
    {
        using var read = repository.ReadConnection(false);
        var option = Assert.Single(read.CustomFamilyDescriptions, description => description.Name == "Marks");
        var property = Assert.Single(option.Properties);
        return (option.GetObjectReflection().Id, option.OptionType, property.PropertyId, property.Name, property.CategoryName);
    }

    /// <summary>
    /// Creates a product with a graphic model, and a connection point when asked. It then places
    /// one instance of it inside another new product at (1, 2, 0) with identity axes and returns
    /// that instance's id.
    /// </summary>
    private static ProductInstanceId PlaceInstance(IConcurrentRepository repository, bool withConnectionPoint)
    {
        ProductInstanceId placed = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            if (withConnectionPoint)
            {
                product.AddFamilyOrThrow<ISpaceConnectionPoint>();
            }

            var instance = access.NewProduct().NewProductInstance(product);
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(model => model.Transformation, new TransformationMatrix(Point(1, 2), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            placed = instance.Id;
        }, TransactionDescription.AddingProduct));
        return placed;
    }

    /// <summary>
    /// Creates a product dwg view holding a view path and a clip reference. The clip reference is
    /// translated to (100, 0) and outlined by a 10 by 10 square listed counter-clockwise from the
    /// origin. The path id is returned for the test that needs a family which is not a clip
    /// reference.
    /// </summary>
    private static (FamilyId Clip, FamilyId Path) PlaceClipReference(IConcurrentRepository repository)
    {
        FamilyId clip = default, path = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var view = access.NewProduct().NewView<IProductSpaceDwgView>();
            Assert.True(view.TryAddPredefinedFamily<IViewPath>(out var pathFamily));
            var reference = view.AddPredefinedFamily<IViewClipReference>();
            reference.EditableFacade()
                .SetProperty(r => r.Transformation, new TransformationMatrix(Point(100, 0), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis))
                .SetProperty(r => r.BaseContour, ConstantList.Create(Point(0, 0), Point(10, 0), Point(10, 10), Point(0, 10)).AsReadOnly());
            (clip, path) = (reference.Id, pathFamily.Id);
        }, TransactionDescription.AddingProduct));
        return (clip, path);
    }

    /// <summary>
    /// Opens the product that owns the clip's top instance. Single requires exactly one clip
    /// reference across all its views, and the method returns its base contour vertices.
    /// </summary>
    private static List<Position3D> Outline(IConcurrentRepository repository, FamilyId clip)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(clip.ProductOfTopInstance(), out var product));
        return product.ModelViewsRead.SelectMany(view => view.GetPredefinedFacades<IViewClipReference>()).Single().BaseContour.ToList();
    }

    /// <summary>
    /// Builds a point in the XY plane, in metres.
    /// </summary>
    private static Position3D Point(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    /// <summary>
    /// The folder is deleted only if the test created it.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
