/*
 * Drives two flows through a started application with an open project on a temporary folder. The
 * first builds a view holding a graphic symbol for a damper instance and waits for the client
 * repository to see that view. It then opens the view as a drawing in the host, polls model space
 * until the symbol's representation appears, selects it, invokes the resize command by name, and
 * polls the model until the symbol's resizing settings change. The second creates a leader
 * template through the command bus, checks the product it makes, then asks the bus which templates
 * suit a damper instance on another view.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadViewDocuments;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's graphic symbol commands typed on the host's command table while a project's view is open as a drawing: Eldeza.CadCommands.Implementation's
/// register hands them the view's parameters, Eldeza.CadProjectDemo.Commands's selector takes the picked symbol drawn by Eldeza.CadViewDocuments's representation, and
/// Eldeza.Editor.Basic.Reactors's handler writes the symbol's resizing back to the model; Eldeza.Editor.Basic.Reactors's leader template creation and matching query answering the command bus.
/// </summary>
public sealed class GraphicSymbolCadCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_graphic_symbol_picked_on_an_open_view_s_drawing_is_resized_to_match_connection_points_by_the_typed_command()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The symbol's path names a file in the model folder, so an empty file with that name is
        // written there first.
        var folder = new Factory<IGraphicSymbolFolderProvider>().Create(project).ModelFolder;
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "Damper.dwg"), []);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        // One transaction builds the Supply product with its view, a Damper instance, and a symbol
        // on the view bound to that instance. The symbol starts with ResizeToFit off and
        // MatchObjectDimensions, so the command's change can be told apart.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            var view = ViewEntitiesPasteTests.NewSpaceView(product, "View1");
            viewId = view.Id;
            var damper = product.NewProductInstance(access.NewNamedProduct("Damper", null)).Id;
            ((IProductView)view).AddPredefinedFamily<IElementGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, damper)
                .SetProperty(symbol => symbol.GraphicSymbol, new GraphicSymbolPath("Damper.dwg"))
                .SetProperty(symbol => symbol.ResizeToFit, false)
                .SetProperty(symbol => symbol.ResizeMode, GraphicSymbolResizeMode.MatchObjectDimensions);
        }, TransactionDescription.AddingGraphicObject));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // The client side is filled asynchronously, so this waits up to 20 seconds for a product
        // that lists this view with its data present.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(viewId) && v.TryGetData(out _))), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment());

        // The damper and its symbol reach the drawing one after the other: the model space is read until the symbol shows.
        var openService = environment.OpenCadObjectService;
        ObjectId symbolId = default;
        // Up to 400 rounds of 50 ms, about 20 seconds. RunPending runs queued host context work on
        // this thread. Each round reopens the block table and model space and takes the first
        // entity whose representation is an element graphic symbol.
        for (var i = 0; i < 400 && symbolId.IsNull; i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
            symbolId = modelSpace.Object.NewIterator().FirstOrDefault(id =>
                ViewRepresentationProvider.TryGetViewRepresentation<ElementGraphicSymbolViewRepresentation>(openService, id, out _));
        }

        Assert.False(symbolId.IsNull);
        // The selection holds only the symbol, which is what the command's selector picks up.
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(symbolId, [])]));

        // The command is invoked by its group and global name, as typed on the command table.
        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_RESIZE_GRAPHIC_SYMBOL_TO_MATCH_CONNECTION_POINTS", host.CreateEnvironment(), document);

        (bool, GraphicSymbolResizeMode) resizing = default;
        // The handler writes to the model asynchronously. A fresh read connection is polled, again
        // up to 400 rounds of 50 ms, until the symbol reports ResizeToFit on and
        // MatchConnectionPoints; if that never happens, the test fails on the assertion below.
        for (var i = 0; i < 400 && resizing != (true, GraphicSymbolResizeMode.MatchConnectionPoints); i++)
        {
            Thread.Sleep(50);
            using var read = repository.ReadConnection();
            Assert.True(read.TryGetProductView(viewId, out var view));
            // Single also checks that the view still holds exactly one symbol.
            var symbol = view.GetPredefinedFamilies<IElementGraphicSymbol>().Single().Facade();
            resizing = (symbol.ResizeToFit, symbol.ResizeMode);
        }

        Assert.Equal((true, GraphicSymbolResizeMode.MatchConnectionPoints), resizing);
        Assert.True(host.DocManager.Close(document));
    }

    [Fact]
    public async Task A_leader_template_created_through_the_command_bus_is_one_view_holding_one_leader_and_is_offered_for_an_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // WaitAsync bounds the command to 30 seconds and throws a TimeoutException beyond that;
        // the output is the new template product's id.
        var created = await client.ExecuteCommandAsync(new CreateLeaderTemplateCommand("Tag", LeaderType.Simple)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(created.TryGetOutput(out var productId));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId templateViewId;
        using (var read = repository.ReadConnection())
        {
            Assert.True(read.TryGetProduct(productId, out var template));
            Assert.True(template.ContainsPredefinedFamilies<ILeaderTemplate>());
            // The template product has exactly one model view, and that view holds exactly one
            // simple leader.
            var templateView = Assert.Single(template.ModelViewsRead);
            templateViewId = templateView.Id;
            var leader = Assert.Single(templateView.GetPredefinedFamilies<ISimpleLeader>()).Facade();
            // The leader stands 0.2 m above its extension line's point at the origin, bound to no instance.
            Assert.Equal((new Position2D(Meter.Zero, ValueObjectsAccess.Meter.FromMeter(0.2)), Position2D.Zero, ProductInstanceId.Empty),
                (leader.Position, leader.ExtensionLinePosition, leader.IdOfBoundProductInstance));
        }

        // Asked for an instance on another product's view, Eldeza.Editor.Basic.Reactors's query offers the template by its view and name.
        ViewId viewId = default;
        ProductInstanceId damper = default;
        // A separate product with its own view and a Damper instance gives the query an instance
        // to match against.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            viewId = ViewEntitiesPasteTests.NewSpaceView(product, "View1").Id;
            damper = product.NewProductInstance(access.NewNamedProduct("Damper", null)).Id;
        }, TransactionDescription.AddingProduct));
        var offered = await client.ExecuteCommandAsync(new GetLeaderTemplatesWithMatchingInfoCommand(ConstantList.Create(damper), viewId))
            .WaitAsync(TimeSpan.FromSeconds(30));
        // A command error fails the test with its message; otherwise the matching info is read
        // out.
        Assert.True(offered.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out LeaderTemplatesMatchingInfo matching));
        Assert.Equal(1, matching.Templates.Count);
        // Only the one template exists, so it is offered under the view id and name it was created
        // with.
        Assert.Equal((templateViewId, "Tag"), (matching.Templates[0].ViewId, matching.Templates[0].TemplateProductName));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
