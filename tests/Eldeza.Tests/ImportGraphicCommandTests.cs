using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.Product.Gui;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using Color = Prisarix.CadInterop.Objects.Primitives.Color;
using ObjectId = Prisarix.CadInterop.Objects.Primitives.ObjectId;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's graphic import in a view's drawing opened as the program opens it: the import command typed on the host's
/// command table, and the project explorer's extraction of meshes from the drawing's entities.
/// </summary>
public sealed class ImportGraphicCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Import_graphic_typed_in_a_view_builds_its_DWG_and_IFC_importers_and_asks_for_the_file_in_the_open_file_dialog()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);

        // The registrator's importers are built for the command; the open-file dialog is WPF's, which does not load here,
        // and the host's command register posts that failure to the log.
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_IMPORT_GRAPHIC", parameters.Document);

        Assert.True(SpinWait.SpinUntil(() => application.LoggedErrors().Any(error => error.Contains("PresentationFramework") &&
            error.Contains("GraphicImporterFromFile")), TimeSpan.FromSeconds(20)), string.Join("\n", application.LoggedErrors()));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task Extract_mesh_from_entities_adds_the_picked_sub_d_mesh_to_the_view_s_product_as_a_static_graphic_placed_where_it_was_drawn()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        // A red triangle (millimetres) drawn as a sub-d mesh in the view's drawing, picked at the selection prompt.
        var triangle = AddSubDMesh(application, parameters.Document,
            [new(1000, 2000, 0), new(1500, 2000, 0), new(1000, 2500, 250)], new Color(255, 0, 0));
        parameters.Document.SelectionSetManager.Answer(new SelectionSet([new SelectionItem(triangle, [])]));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        IViewData? ViewData() => client.GetProductsData().Products.SelectMany(p => p.TryGetData(out var data) ? data.Views : [])
            .FirstOrDefault(v => new ViewId(v.Id).Equals(parameters.ViewId)) is { } entry && entry.TryGetData(out var viewData) ? viewData : null;
        Assert.True(SpinWait.SpinUntil(() => ViewData() != null, TimeSpan.FromSeconds(20)));
        var item = new ViewItem(ViewData(), parameters.ViewId, BuiltInCategories.Components,
            new Factory<IConcurrentViewIconProvider>().Create(project), new Factory<IConcurrentViewItemClickHandler>().Create(project));
        var command = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project)
            .Single(c => c.Id == "ImportMeshFromEntityMenuCommand");

        // The menu hands the executor a WPF owner window, a type that cannot load here: the test enters at the registered
        // executor's own step for the view's item; its work runs in the CAD context.
        Assert.True(command.CanExecute([item]));
        var executor = command.GetType().GetProperty("Executor", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(command)!;
        await (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Single(m => m.Name == "ExecuteAsync").Invoke(executor, [item])!;
        application.Host.ContextExecutor.RunPending();

        // The mesh in metres moved to its box's least corner, and that corner the instance's place; its colour kept.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        (IReadOnlyList<Position3D> Vertices, Position3D Place, Eldeza.CommonValueObjects.Color Color)? imported = null;
        Assert.True(SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection(false);
            imported = read.TryGetProduct(parameters.ProductId, out var product) && product.NestedInstances.SingleOrDefault() is { } instance &&
                instance.Product.TryGetPredefinedFacade<IStaticGraphicCompressible>(out var graphic)
                ? (graphic.CompressedMesh.Mesh.Vertices, instance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>().Transformation.Translation, graphic.Color)
                : null;
            return imported != null;
        }, TimeSpan.FromSeconds(20)));
        Assert.Equal(new[] { Meters(0, 0, 0), Meters(0.5, 0, 0), Meters(0, 0.5, 0.25) }, imported!.Value.Vertices);
        Assert.Equal(Meters(1, 2, 0), imported.Value.Place);
        Assert.Equal(((byte)255, (byte)0, (byte)0), (imported.Value.Color.Red, imported.Value.Color.Green, imported.Value.Color.Blue));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    /// <summary>
    /// A one-triangle sub-d mesh of the colour appended to the drawing's model space.
    /// </summary>
    private static ObjectId AddSubDMesh(StartedApplication application, CadDocumentCookie document, CadPoint3D[] vertices, Color color)
    {
        var openService = application.Host.OpenCadObjectService;
        using var blockTable = openService.OpenBlockTableOrThrow(document.Database);
        using var modelSpace = openService.OpenModelSpaceOrThrow(blockTable.Object, OpenMode.ForWrite);
        using var mesh = modelSpace.Object.NewEntry<IDbSubDMesh>().CreateSubDMesh(vertices, [0, 1, 2]).Append().ToCookie();
        mesh.Object.SetColor(color);
        return mesh.Object.ObjectId;
    }

    private static Position3D Meters(double x, double y, double z) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(z));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
