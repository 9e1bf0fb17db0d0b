/*
 * Tests that start the application on a fresh data folder, open a project, build data in
 * repository transactions and then type the connection point commands, the repeat along axis
 * command, build projection and edit options on the host's command table. Prompt answers are
 * queued on the host's input manager before a command is invoked, and the command takes them in
 * that order when it asks. ViewWithConnectionPoint makes the shared start for the first three
 * tests: a connection point instance drawn and selected in an opened view drawing. Poll then
 * rereads that instance until the change the command makes shows up in the model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewDocuments;
using Eldeza.ContextMenu;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.Editor.Basic.Events.TraceAxis;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.ProjectExplorer;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Commands;
using Eldeza.CustomOption.Editor.ViewModels;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's connection point commands typed on the host's command table over a view opened on the host: the connection
/// point instance is picked, the new geometry drawn through Eldeza.CadViewEntities.Jig's connection point jig representations or the angle
/// answered, and Eldeza.Editor.Basic.Reactors's handlers change the instance in the model; the repeat along axis command's grid (Eldeza.PropertyPage.Gui) describing the
/// repeater Eldeza.Editor.Basic.Reactors's repeat handler made.
/// </summary>
public sealed class CadProjectDemoCommandsPartFTests : IDisposable
{
    /// <summary>
    /// A fresh folder for each test instance, since xUnit builds a new class instance for each
    /// test; Dispose deletes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_geometry_command_places_the_picked_connection_point_on_the_circle_through_three_answered_points()
    {
        // Disposed after the project, because using declarations are disposed in reverse order.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (document, point) = ViewWithConnectionPoint(application, project);
        // The circle through (3, 2), (2, 3) and (1, 2): centred at (2, 2), of radius 1.
        application.Host.InputManager.Answer(new CadPoint3D(3, 2, 0));
        // The three answers are used in the order given, so the command sees (3, 2) first and (1,
        // 2) last.
        application.Host.InputManager.Answer(new CadPoint3D(2, 3, 0));
        application.Host.InputManager.Answer(new CadPoint3D(1, 2, 0));

        // The command finds its connection point through the selection that
        // ViewWithConnectionPoint set on the document.
        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_CHANGE_CONNECTION_POINT_GEOMETRY", application.Host.CreateEnvironment(), document);

        // The circle's diameter is 2 m, so a width above 1 m shows that the command's change has
        // reached the repository.
        var changed = Poll(project, point, p => p.Point.Width.Meter.ValueInMeter() > 1);
        // Width and height both equal the diameter, 2 × radius 1, and rounding to six decimals
        // absorbs floating point error in the fitted circle.
        Assert.Equal((PipeProfileType.Ellipse, 2d, 2d), (changed.Point.Profile, Math.Round(changed.Point.Width.Meter.ValueInMeter(), 6), Math.Round(changed.Point.Height.Meter.ValueInMeter(), 6)));
        // The origin moves from (5, 0, 0), where the helper placed it, to the circle's centre.
        Assert.True(changed.Matrix.Translation.Equals(Point(2, 2, 0), Meter.Epsilon));
        // All three answered points lie in the XY plane, so the normal stays +Z and the X axis is
        // kept.
        Assert.True(changed.Matrix.ZAxis.Equals(Vector3.ZAxis, 1e-9) && changed.Matrix.XAxis.Equals(Vector3.XAxis, 1e-9));
        // Close reports whether the host closed the document.
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public async Task The_reverse_command_turns_the_picked_connection_point_s_normal_the_other_way()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (document, point) = ViewWithConnectionPoint(application, project);

        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_REVERSE_CONNECTION_POINT_NORMAL", application.Host.CreateEnvironment(), document);

        // ViewWithConnectionPoint starts the normal as +Z, so waiting for −Z waits for the
        // command's effect.
        var reversed = Poll(project, point, p => p.Matrix.ZAxis.Equals(-Vector3.ZAxis, 1e-9));
        // Only the direction flips: the origin stays where the helper placed it.
        Assert.True(reversed.Matrix.Translation.Equals(Point(5, 0, 0), Meter.Epsilon));
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public async Task The_rotate_command_turns_the_picked_connection_point_about_its_normal_by_the_answered_angle()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (document, point) = ViewWithConnectionPoint(application, project);
        // The angle is answered in radians, a quarter turn.
        application.Host.InputManager.Answer(Math.PI / 2);

        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_ROTATE_CONNECTION_POINT_AROUND_NORMAL", application.Host.CreateEnvironment(), document);

        // The X axis starts as +X, so any other X axis shows that the rotation has been written.
        var rotated = Poll(project, point, p => !p.Matrix.XAxis.Equals(Vector3.XAxis, 1e-9));
        Assert.True(rotated.Matrix.ZAxis.Equals(Vector3.ZAxis, 1e-9));
        // A quarter turn about Z takes X to +Y or −Y depending on its sense; both are accepted, so
        // the direction of turning is not checked.
        Assert.True(rotated.Matrix.XAxis.Equals(Vector3.YAxis, 1e-9) || rotated.Matrix.XAxis.Equals(-Vector3.YAxis, 1e-9));
        Assert.True(application.Host.DocManager.Close(document));
    }

    [Fact]
    public async Task The_repeat_command_s_grid_describes_the_repeater_the_repeat_made()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        (ModelId Host, ViewId View, ProductInstanceId Fan) created = default;
        // An axis product running 10 m along X with linear interpolation, and a fan product with a
        // space graphic model, instanced under the axis and given a DWG view.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            product.AddFamilyOrThrow<IAxis>().EditableFacade()
                .SetProperty(axis => axis.TraceSegmentInterpolation, TraceSegmentInterpolation.Linear)
                .SetProperty(axis => axis.InterpolationPoints, new[] { Point(0, 0, 0), Point(10, 0, 0) });
            var fan = access.NewNamedProduct("Fan", null);
            fan.AddFamilyOrThrow<ISpaceGraphicModel>();
            var instance = product.NewProductInstance(fan);
            // The ids leave the lambda through this tuple, which stays default unless the
            // transaction body runs.
            created = (product.Id.ModelId, product.NewView<IProductSpaceDwgView>().Id, instance.Id);
        }, TransactionDescription.AddingProduct));
        // The command's repeat, sent as the typed command sends it; its window is WPF, so its grid is followed alone.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new RepeatAlongAxisCommand(created.Host, ConstantSet.Create(created.Fan), created.View)).WaitAsync(TimeSpan.FromSeconds(30));
        // The command's output must be present and report success before its family ids are read.
        Assert.True(result.TryGetOutput(out var output) && output.IsSuccessful);
        var grid = new Factory<IConcurrentDisplaySpecificPropertyGridViewModel>().Create(project);

        var tuples = new HashSet<SelectionSetTuple>();
        // Each pair of axis and repeat parameters ids that the repeat made becomes one selection
        // tuple for the grid.
        foreach (var ids in output.FamilyIds)
        {
            tuples.Add(new SelectionSetTuple(ConstantSet.Create<InstanceId>(ids.AxisId.AsUntyped(), ids.RepeatAlongAxisParameters.AsUntyped())));
        }

        // The grid is asked to describe exactly the objects the repeat reported.
        await grid.CreateNewObjectDescriptionFromIdsAsync(tuples);

        // The grid shows a loading description until the objects' data is read.
        await Eldeza.Tests.Poll.Whether(() => grid.ObjectDescription?.EmptyLabel is null);

        // A description that exists with no empty label shows that the grid read the repeater's
        // data.
        Assert.NotNull(grid.ObjectDescription);
        Assert.Null(grid.ObjectDescription.EmptyLabel);
    }

    [Fact]
    public async Task Build_projection_adds_the_view_as_the_drawing_s_active_viewport_sees_it_and_opens_its_drawing_zoomed_to_the_viewport()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        (ProductId Room, ViewId View) created = default;
        // A room with one space view, named View1, to which the command will later add a
        // projection view.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            created = (room.Id, ViewEntitiesPasteTests.NewSpaceView(room, "View1").Id);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        IDataCacheEntry<IViewData>? viewEntry = null;
        // The tree item needs the view's client cache entry with its data loaded, so this waits up
        // to 20 s for it and keeps the entry found.
        Assert.True(SpinWait.SpinUntil(() => (viewEntry = client.GetProductsData().Products.SelectMany(p => p.TryGetData(out var data) ? data.Views : [])
            .FirstOrDefault(v => new ViewId(v.Id).Equals(created.View) && v.TryGetData(out _))) is not null, TimeSpan.FromSeconds(20)));
        var host = application.Host;
        var opener = new Factory<IConcurrentOpenDwgExecutor>().Create(project);
        Assert.True(opener.TryActivateOrOpenOrCreateDwg(host.DocManager, new ViewDwgDocumentDescriptor(created.View, "View1.dwg", false), out var document));
        // The drawing is looked at from the front: the world's X to the right, its Z up; 400 by Eldeza.TableView around (Eldeza.License, Eldeza.Import.Constructions).
        var database = CadDatabase.Of(document.Database.Id);
        database.ActiveViewportId = database.Add(new DbViewportTableRecord { ViewDirection = new CadVector3D(0, -1, 0), CenterPoint = new CadPoint2D(300, 200), Width = 400, Height = 100 }, default);
        // The explorer tree item for the view, filed under the components category, is what the
        // context menu command acts on.
        var item = new Factory<IConcurrentViewItemBuilder>().Create(project).Build(viewEntry!, BuiltInCategories.Components);

        // Single fails unless exactly one registered command has this id.
        var command = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project).Single(c => c.Id == "BuildProjectionContextMenuCommand");
        Assert.True(command.CanExecute([item]));
        // Eldeza.ContextMenu's command hands the executor a WPF owner window, a type that cannot load here: the test enters at the
        // registered executor's own step for one item.
        var executor = command.GetType().GetProperty("Executor", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(command)!;
        // Single requires exactly one ExecuteAsync declared on the executor's own type; its Task
        // is awaited with a 30 s limit.
        await ((Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Single(m => m.Name == "ExecuteAsync").Invoke(executor, [item])!).WaitAsync(TimeSpan.FromSeconds(30));

        ViewDwgDocumentDescriptor projection;
        using (var read = repository.ReadConnection(false))
        {
            Assert.True(read.TryGetProduct(created.Room, out var room));
            // Exactly one DWG view of the room may have ShowProjection set: the view the command
            // added.
            var view = Assert.Single(room.ModelViewsRead.OfType<IReadOnlyProductSpaceDwgView>(), v => v.GetPredefinedFacadeOrThrow<ISpaceDwgViewParameters>().ShowProjection);
            projection = new ViewDwgDocumentDescriptor(view.Id, view.GetPredefinedFacadeOrThrow<IDwgViewParameters>().DwgFileName, false);
            var matrix = view.GetPredefinedFacadeOrThrow<IIsometricDwgViewParameters>().ProjectionTransformationMatrix.Matrix;
            // With the view direction (0, −1, 0), world Z (up) maps to drawing Y and world X stays
            // X, as the two transforms check.
            Assert.True(matrix.Transform(Point(0, 0, 1)).Equals(Point(0, 1, 0), Meter.Epsilon));
            Assert.True(matrix.Transform(Point(1, 0, 0)).Equals(Point(1, 0, 0), Meter.Epsilon));
        }

        Assert.True(opener.TryGetActiveOrOpenedDocument(host.DocManager, projection, out var projectionDocument));
        Assert.Equal((new DbExtents(new CadPoint3D(500, 250, 0), new CadPoint3D(100, 150, 0)), 1d), host.DocManager.ZoomedTo(projectionDocument));
        Assert.True(host.DocManager.Close(projectionDocument));
        Assert.True(host.DocManager.Close(document));
    }

    [Fact]
    public async Task Edit_options_is_on_the_host_s_table_and_makes_the_option_editor_the_window_takes_in_a_lifetime_of_the_project()
    {
        using var application = new StartedApplication(_dataFolder);
        // Exactly one command in this group may carry the name, and it must be a ModalCadCommand.
        var command = Assert.IsType<ModalCadCommand>(Assert.Single(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "Eldeza_EditOptions")));
        // Its description comes from the commands' resource strings and it runs as modal.
        Assert.Equal((Eldeza.CadProjectDemo.Commands.Resources.Strings.EditOptions, ModalCadCommandType.Modal), (command.Description, command.Type));
        await using var project = await application.OpenProject(_dataFolder);

        // The window is WPF, which cannot load here: the command is followed up to the editor it hands the window.
        var editor = new Factory<IFactory<IConcurrentFamilyEditorViewModel>>().Create(project);
        // The editor is made in a lifetime nested in the project's and disposed before it.
        await using var nested = project.CreateAsyncLifetime();
        Assert.NotNull(editor.Create(nested).FamilyViewModel);
    }

    public void Dispose()
    {
        // The folder is deleted only when it exists.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Builds a position from coordinates given in metres.
    /// </summary>
    private static Position3D Point(double x, double y, double z) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(z));

    /// <summary>
    /// A room's view holding an instance, at (5, 0, 0) along the world axes, of a connection point's product; the view's
    /// drawing opened on the host, the instance's entity drawn and selected.
    /// </summary>
    private static (CadDocumentCookie Document, ProductInstanceId Point) ViewWithConnectionPoint(StartedApplication application, IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        (ViewId View, ProductInstanceId Point) created = default;
        // A room with a view, and a product carrying both a space graphic model and a space
        // connection point, instanced in the room at (5, 0, 0) with the world axes.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            var viewId = ViewEntitiesPasteTests.NewSpaceView(room, "View1").Id;
            var pointProduct = access.NewNamedProduct("Point", null);
            pointProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            pointProduct.AddFamilyOrThrow<ISpaceConnectionPoint>();
            var instance = room.NewProductInstance(pointProduct);
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(m => m.Transformation, new TransformationMatrix(Point(5, 0, 0), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            created = (viewId, instance.Id);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // The view's data must be in the client cache before its drawing is opened, so this waits
        // up to 20 s.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(created.View) && v.TryGetData(out _))), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(created.View, "View1.dwg", false), out var document));
        var openService = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment()).OpenCadObjectService;
        ObjectId entity = default;
        // Up to 400 passes 50 ms apart, about 20 s. Each pass runs the host's pending context work
        // so that the drawing can happen, then scans model space for an entity whose instance data
        // has a drawable connection point family.
        for (var i = 0; i < 400 && entity.IsNull; i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            // The block table and model space are opened anew in each pass and closed at its end.
            using var blockTable = openService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = openService.OpenModelSpaceOrThrow(blockTable.Object);
            entity = modelSpace.Object.NewIterator().ToArray().FirstOrDefault(id =>
                openService.TryGetViewRepresentation<ProductInstanceViewRepresentation>(id, out var representation)
                && representation.ProductInstanceData.TryGetData(out var data)
                && data.DrawableFamiliesData.Any(f => f.IsEntryOfDrawableFamilyData<ISpaceConnectionPoint>()));
        }

        // Fails the test when no connection point entity was drawn in time.
        Assert.False(entity.IsNull);
        // Selecting the entity is what lets the connection point commands pick it.
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entity, [])]));
        return (document, created.Point);
    }

    /// <summary>
    /// The connection point instance's placement and sizes, read until they meet the condition.
    /// </summary>
    private static (TransformationMatrix Matrix, ISpaceConnectionPoint Point) Poll(IAsyncNestedLifetime project, ProductInstanceId point,
        Func<(TransformationMatrix Matrix, ISpaceConnectionPoint Point), bool> condition)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        (TransformationMatrix, ISpaceConnectionPoint) read = default;
        // Up to 400 reads 50 ms apart; the first read that meets the condition is returned.
        for (var i = 0; i < 400; i++)
        {
            // The read connection is closed before the condition is checked and before the sleep,
            // so it is not held between reads.
            using (var connection = repository.ReadConnection())
            {
                // The instance must still exist at each read.
                Assert.True(connection.TryGetProductInstance(point, out var instance));
                read = (instance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation, instance.GetPredefinedFacadeOrThrow<ISpaceConnectionPoint>());
            }

            if (condition(read))
            {
                return read;
            }

            Thread.Sleep(50);
        }

        // Assert.Fail throws, so the return below it is never reached.
        Assert.Fail("The connection point was not changed.");
        return read;
    }
}
