/*
 * Checks that typing the show bound product instance command, with a graphic symbol selected,
 * selects the product instance that the symbol is bound to. An empty Damper.dwg is written to the
 * graphic symbol model folder. One transaction then creates a product with a space view, a Damper
 * instance, and an element graphic symbol on the view bound to that instance. After the view's
 * data reaches the client repository, the view is opened as a drawing. The host's pending work is
 * run until both the bound symbol and the damper's drawn object are found. The command is then
 * invoked, and the test checks both the host selection and the project's selection map.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.CommonValueObjects;
using Eldeza.Container.Implementation;
using Eldeza.Container;
using Eldeza.Editor.Basic.Events.Leaders;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository;
using Eldeza.ProductSelectionSet;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's navigation from a drawn symbol to what it stands for, typed on the host's command table while a project's view
/// is open as a drawing: the show bound product instances command reads the picked symbol's bound instance, and its
/// highlighter selects the instance's drawn object on the host and records it in Eldeza.ProductSelectionSet's selection map.
/// </summary>
public sealed class CadShowBoundProductInstancesTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_instance_a_picked_graphic_symbol_is_bound_to_is_selected_on_the_view_by_the_typed_command()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The symbol refers to "Damper.dwg" by name, so a file with that name, holding no bytes,
        // is created in the provider's model folder.
        var folder = new Factory<IGraphicSymbolFolderProvider>().Create(project).ModelFolder;
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "Damper.dwg"), []);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        ProductInstanceId damper = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            var view = ViewEntitiesPasteTests.NewSpaceView(product, "View1");
            viewId = view.Id;
            // The Damper product is nested as an instance in the Supply product, which also owns
            // the view that carries the symbol.
            damper = product.NewProductInstance(access.NewNamedProduct("Damper", null)).Id;
            ((IProductView)view).AddPredefinedFamily<IElementGraphicSymbol>().EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, damper)
                .SetProperty(symbol => symbol.GraphicSymbol, new GraphicSymbolPath("Damper.dwg"));
        }, TransactionDescription.AddingGraphicObject));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // The drawing is opened only after the client repository's products data shows this view
        // with its data, or the test fails after 20 seconds.
        Assert.True(SpinWait.SpinUntil(() => client.GetProductsData().Products.Any(p => p.TryGetData(out var data) &&
            data.Views.Any(v => new ViewId(v.Id).Equals(viewId) && v.TryGetData(out _))), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(host.CreateEnvironment());

        // The damper and its symbol reach the drawing one after the other: the view's document is read until the damper
        // stands in its object map and the symbol shows its binding.
        var openService = environment.OpenCadObjectService;
        var documents = new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project);
        ObjectId symbolId = default, damperObjectId = default;
        // Both ids start null, and each pass recomputes both. The loop ends only when a single
        // pass finds both, or after 400 passes 50 ms apart.
        for (var i = 0; i < 400 && (symbolId.IsNull || damperObjectId.IsNull); i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
            using var blockTable = openService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = openService.OpenModelSpaceOrThrow(blockTable.Object);
            // FirstOrDefault gives the default id when no model space object is a symbol with a
            // valid bound instance yet. The loop treats that default as not found.
            symbolId = modelSpace.Object.NewIterator().FirstOrDefault(id =>
                ViewRepresentationProvider.TryGetViewRepresentation<ElementGraphicSymbolViewRepresentation>(openService, id, out var symbol) &&
                symbol.GetBoundProductInstanceId().IsValid());
            // The document attached to the view maps the damper instance's untyped id to its drawn
            // object. If either lookup fails, the id is reset so the loop goes on.
            if (!documents.TryGetDocument(viewId, out var attached) ||
                !attached.DwgViewDocumentObjectIdMap.TryGetObjectId(damper.AsUntyped(), out damperObjectId))
            {
                damperObjectId = default;
            }
        }

        // This fails if about 20 seconds of polling did not yield both the symbol and the damper's
        // object.
        Assert.False(symbolId.IsNull || damperObjectId.IsNull);
        // Only the symbol is selected, so the damper can only reach the selection through the
        // symbol's binding.
        document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(symbolId, [])]));

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_SHOW_BOUND_PRODUCT_INSTANCE", host.CreateEnvironment(), document);

        SelectionSet selection = SelectionSet.Empty;
        // The selection is read after running pending host work, up to 200 times. The first pass
        // does not wait, and later passes wait 50 ms each.
        for (var i = 0; i < 200 && !selection.Ids.Contains(damperObjectId); i++)
        {
            host.ContextExecutor.RunPending();
            document.SelectionSetManager.GetSelectionSet(out selection);
            Thread.Sleep(i == 0 ? 0 : 50);
        }

        // The final selection holds the damper's object alone; the symbol that was picked is no
        // longer in it.
        Assert.Equal([damperObjectId], selection.Ids);
        // The project's selection map for this view records the damper instance by its untyped id.
        Assert.True(new Factory<IConcurrentSelectionSetMap>().Create(project).TryGetSelectionSet(viewId, out var recorded));
        Assert.Equal([damper.AsUntyped()], recorded.AsEnumerable());
        Assert.True(host.DocManager.Close(document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
