/*
 * Runs a whole room workflow on a started application and an opened project. A transaction creates
 * a floor product with a space view and a room product, and the test polls the client cache until
 * the view appears. It then opens the view's drawing and sends a repository command that adds a
 * triangular room. It keeps running the host's pending work and redrawing every view entity in
 * model space into a recording until three shells appear. Finally it checks the recorded outlines,
 * vertical edges, shell colour and shell proportions.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Room.Events;
using Eldeza.Geometry.Room;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's room representation: a room added to an open project by the repository command Eldeza.CadRoom.Commands's add room command sends
/// is drawn into its product's view opened on the host, its outline closed, raised and meshed by Eldeza.Geometry's room geometry.
/// </summary>
public sealed class RoomViewRepresentationTests : IDisposable
{
    /// <summary>
    /// A fresh folder under the temp path for each test instance, so runs never share application
    /// or project data; Dispose removes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_room_added_to_a_view_s_product_is_drawn_in_the_opened_view_as_its_outlines_edges_and_body()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ModelId model = default, roomProduct = default;
        ViewId viewId = default;
        // The lambda writes the ids into the outer locals; the room product gets both the room and
        // the space graphic model families before the command refers to it.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Floor", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
            var room = access.NewNamedProduct("Room", null);
            room.AddFamilyOrThrow<IRoom>();
            room.AddFamilyOrThrow<ISpaceGraphicModel>();
            (model, roomProduct) = (product.Id.ModelId, room.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Polls for up to 20 seconds until the client-side product data lists the new view with
        // its data loaded; the view's drawing is opened only after that.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(viewId) && v.TryGetData(out _))), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        // Local helper for corner points on the z = 0 plane, with coordinates in meters.
        Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

        // Corners (0,0), (4,0) and (4,2) with a 3 m length argument; the final assertions expect
        // horizontal spans of 4 and 2 and a vertical span of 3.
        var added = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new AddNewRoomCommand(model,
            roomProduct, viewId, "101", "Office", Length.CreateOrThrow(Meter.FromMeter(3)), false, Meter.FromMeter(0),
            [At(0, 0), At(4, 0), At(4, 2)])).WaitAsync(TimeSpan.FromSeconds(30));
        // A failed command reports its error through Assert.Fail; the created instance id is
        // discarded.
        Assert.True(added.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId _));

        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment());
        var draw = new RecordingWorldDraw();
        // At most 800 passes of 50 ms, about 40 seconds, stopping once a pass records three
        // shells; the first check sees the empty recording, so at least one pass always runs.
        for (var i = 0; i < 800 && draw.Primitives.Count(p => p.Kind == "Shell") < 3; i++)
        {
            Thread.Sleep(50);
            // Runs any work queued on the host context before the model space is read again.
            host.ContextExecutor.RunPending();
            using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
            // A new recording each pass, so the assertions below see only the last pass's
            // primitives.
            draw = new RecordingWorldDraw();
            // The id iterator is copied to an array before any entity is opened.
            foreach (var id in modelSpace.Object.NewIterator().ToArray())
            {
                if (environment.OpenCadObjectService.TryOpen(id, OpenMode.ForRead, out SpaceRigidViewEntity? entity))
                {
                    // The using scope limits the entity's open lifetime to its draw call.
                    using (entity.ToCookie())
                    {
                        entity.WorldDraw(draw);
                    }
                }
            }
        }

        // The bottom and top outlines (closed: 4 points), a vertical edge per corner (the host draws a line as a
        // two-point polyline), and floor, ceiling and walls in the room's colour.
        var polylines = draw.Primitives.Where(p => p.Kind == "Polyline").ToList();
        // Three corners plus the closing repeat of the first corner give four points per outline.
        Assert.Equal([4, 4], polylines.Take(2).Select(p => p.Points.Length));
        Assert.All(polylines.Skip(2), edge => Assert.Equal((edge.Points[0].X, edge.Points[0].Y), (edge.Points[1].X, edge.Points[1].Y)));
        var shells = draw.Primitives.Where(p => p.Kind == "Shell").ToList();
        Assert.Equal(3, shells.Count);
        Assert.All(shells, shell => Assert.Equal(new Color(RoomGeometry.DefaultColor.Red, RoomGeometry.DefaultColor.Green,
            RoomGeometry.DefaultColor.Blue), shell.Color));
        var all = shells.SelectMany(shell => shell.Points).ToList();
        // Worked example: spans 4, 2 and 3 give 2/4 = 0.5 and 3/4 = 0.75; comparing ratios keeps
        // the check independent of any uniform scale between meters and drawing units.
        var (spanX, spanY, spanZ) = (all.Max(p => p.X) - all.Min(p => p.X), all.Max(p => p.Y) - all.Min(p => p.Y), all.Max(p => p.Z) - all.Min(p => p.Z));
        Assert.Equal((0.5, 0.75), (Math.Round(spanY / spanX, 6), Math.Round(spanZ / spanX, 6)));
        // Closing the drawing has to succeed; it happens before the project and the application
        // are disposed at the end of the method.
        Assert.True(host.DocManager.Close(document));
    }

    public void Dispose()
    {
        // Deletes only a folder that was actually created, through the application's helper.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
