using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadProjectDemo.Commands.ViewReferences;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ReactorsStrings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// View clip references: 205's insert handler answering the command bus, storing a clip of a room's plan on a
/// documentation sheet under the source's name, and refusing a target that is no documentation sheet; a view opened on
/// the host holding its clip's source view open (164's binder), its clip drawing the source view's drawing, which
/// follows a change of the source view.
/// </summary>
public sealed class ViewClipReferenceCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_clip_inserted_through_the_command_bus_is_stored_on_the_sheet_with_its_source_s_name_and_its_contour()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (_, _, sourceViewId, sheetViewId) = RoomAndSheet(project);
        var placement = new TransformationMatrix(Point(100, 50), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new InsertViewClipReferenceCommand(sourceViewId, sheetViewId, placement, ConstantList.Create(Point(0, 0), Point(10, 0), Point(10, 10)),
                Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3)), TransformationMatrix.Identity)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetAndHandleCommandOutput(e => Assert.Fail(e), out EmptyOutput _));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductView(sheetViewId, out var view));
        var clip = Assert.Single(view.GetPredefinedFacades<IViewClipReference>());
        Assert.Equal((sourceViewId, "Room/Plan", 3d), (clip.SourceViewId, clip.Name, clip.Height.Meter.Value));
        Assert.Equal([(0d, 0d), (10d, 0d), (10d, 10d)], clip.BaseContour.Select(p => (p.X.Value, p.Y.Value)));
        var inserted = clip.Transformation.Transform(clip.BaseContour[0]);
        Assert.Equal((100d, 50d), (inserted.X.Value, inserted.Y.Value));
    }

    [Fact]
    public async Task A_view_s_clip_draws_its_held_open_source_view_whose_drawing_follows_a_change_of_the_source()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (room, fanProduct, sourceViewId, _) = RoomAndSheet(project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId hostViewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var host = ViewEntitiesPasteTests.NewSpaceView(access.NewNamedProduct("Hall", null), "Hall plan");
            hostViewId = host.Id;
            ((IProductView)host).AddPredefinedFamily<IViewClipReference>().EditableFacade()
                .SetProperty(reference => reference.SourceViewId, sourceViewId)
                .SetProperty(reference => reference.Transformation, TransformationMatrix.Identity)
                .SetProperty(reference => reference.ContentTransformation, TransformationMatrix.Identity)
                .SetProperty(reference => reference.BaseContour, ConstantList.Create(Point(-50, -50), Point(50, -50), Point(50, 50), Point(-50, 50)).AsReadOnly())
                .SetProperty(reference => reference.Height, Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(10)));
        }, TransactionDescription.AddingProduct));
        var host = application.Host;
        var opener = new Factory<IConcurrentOpenDwgExecutor>().Create(project);
        CadDocumentCookie? document = null;
        // The view opens once its data is cached.
        for (var i = 0; i < 400 && document is null; i++)
        {
            Thread.Sleep(50);
            document = opener.TryActivateOrOpenOrCreateDwg(host.DocManager, new ViewDwgDocumentDescriptor(hostViewId, "Hall.dwg", false), out var opened)
                ? opened
                : null;
        }

        Assert.NotNull(document);
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment());

        // The open view holds its clip's source view open, whose drawing the clip draws as its content.
        var blocks = new Factory<IConcurrentClipSourceBlockProvider>().Create(project);
        ClipSourceBlock source = default;
        var drawn = Array.Empty<string>();
        for (var i = 0; i < 400 && !drawn.Contains("Block"); i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            drawn = blocks.TryGetSourceBlock(environment.CadDatabaseProvider, environment.OpenCadObjectService, sourceViewId, out source)
                ? DrawnClip(environment, document)
                : drawn;
        }

        Assert.Contains("Block", drawn);
        var before = Entities(environment, source.BlockTableRecordId);

        // A second fan in the room reaches the source view's drawing, which the clip shows.
        Assert.True(repository.TryExecuteTransaction(access => access.GetProduct(room).NewProductInstance(access.GetProduct(fanProduct)),
            TransactionDescription.AddingProduct));
        var after = before;
        for (var i = 0; i < 400 && after == before; i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            after = Entities(environment, source.BlockTableRecordId);
        }

        Assert.Equal(before + 1, after);
        Assert.Contains("Block", DrawnClip(environment, document));
        Assert.True(host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_clip_is_refused_on_a_view_that_is_no_documentation_sheet_and_nothing_is_added()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (_, _, sourceViewId, _) = RoomAndSheet(project);
        var contour = ConstantList.Create(Point(0, 0), Point(10, 0), Point(10, 10));

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new InsertViewClipReferenceCommand(sourceViewId, sourceViewId, TransformationMatrix.Identity, contour,
                Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3)), TransformationMatrix.Identity)).WaitAsync(TimeSpan.FromSeconds(30));

        string? error = null;
        Assert.False(result.TryGetAndHandleCommandOutput(e => error = e, out EmptyOutput _));
        Assert.Equal(ReactorsStrings.OnlyDocumentationSheetCanContainPlacedViews, error);
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductView(sourceViewId, out var view));
        Assert.Empty(view.GetPredefinedFacades<IViewClipReference>());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static Position3D Point(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));

    /// <summary>
    /// A room holding a fan, with a plan view, and a documentation set with a sheet view.
    /// </summary>
    private static (ModelId Room, ModelId Fan, ViewId Plan, ViewId Sheet) RoomAndSheet(IAsyncNestedLifetime project)
    {
        (ModelId, ModelId, ViewId, ViewId) created = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            var plan = ViewEntitiesPasteTests.NewSpaceView(room, "Plan").Id;
            var fan = access.NewNamedProduct("Fan", null);
            fan.AddFamilyOrThrow<ISpaceGraphicModel>();
            room.NewProductInstance(fan);
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            var sheet = ViewEntitiesPasteTests.NewSpaceView(set, "Sheet1");
            ((IProductView)sheet).AddPredefinedFamilyOrThrow<IMainSetSheet>();
            ((IProductView)sheet).AddPredefinedFamilyOrThrow<IDocumentationSetViewPosition>();
            created = (room.Id.ModelId, fan.Id.ModelId, plan, sheet.Id);
        }, TransactionDescription.AddingProduct));
        return created;
    }

    /// <summary>
    /// The kinds of what the sheet's clip reference draws.
    /// </summary>
    private static string[] DrawnClip(CadEnvironment environment, CadDocumentCookie document)
    {
        using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
        using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
        var draw = new RecordingWorldDraw();
        foreach (var id in modelSpace.Object.NewIterator())
        {
            if (environment.OpenCadObjectService.TryGetViewRepresentation<ViewClipReferenceRepresentation>(id, out _)
                && environment.OpenCadObjectService.TryOpen(id, OpenMode.ForRead, out SpaceRigidViewEntity? entity))
            {
                using (entity.ToCookie())
                {
                    entity.WorldDraw(draw);
                }
            }
        }

        return draw.Primitives.Select(primitive => primitive.Kind).ToArray();
    }

    private static int Entities(CadEnvironment environment, ObjectId blockTableRecordId)
    {
        using var record = environment.OpenCadObjectService.OpenOrThrow<IDbBlockTableRecord>(blockTableRecordId, OpenMode.ForRead);
        return record.Object.NewIterator().Count();
    }
}
