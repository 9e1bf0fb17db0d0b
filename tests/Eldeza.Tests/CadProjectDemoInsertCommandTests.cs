using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.Constructions.Commands;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.CadViewDocuments;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's insert and associative move commands typed on the host's command table in a view's drawing opened as the
/// program opens it, so that Eldeza.CadCommands.Implementation's register hands them the view's data its parameters provider gives; prompts are
/// answered through Eldeza.CadPlatform.Implementation's input manager (User32 stand-in) and the host's jig stand-in.
/// </summary>
public sealed class CadProjectDemoInsertCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_picked_in_the_explorer_and_a_point_answered_is_inserted_into_the_view_s_product()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = OpenViewAndComponent(application, project);
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddProductInstanceCadCommandParameters(component));
        application.Host.InputManager.Answer(new CadPoint3D(2000, 3000, 0));

        // Eldeza.Constructions.CommandHandlers's handler answers the construction query (the component is in no construction tree), then Eldeza.Editor.Basic.Reactors's inserts it.
        TypeOnHost(application, "ELDEZA_ADD_PRODUCT_INSTANCE", parameters.Document);

        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_ADD_PRODUCT_INSTANCE"));
        Assert.Contains(application.Host.InputManager.Transcript, line => line.Contains(DemoStrings.SelectInsertionPoint));
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId[] inserted = [];
        Assert.True(SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection();
            inserted = read.TryGetProduct(parameters.ProductId, out var destination) ? destination.NestedInstances.Select(i => i.Product.Id).ToArray() : [];
            return inserted.Length > 0;
        }, TimeSpan.FromSeconds(20)));
        Assert.Equal([component], inserted);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task A_text_answered_for_the_move_s_base_point_ends_the_associative_move_erasing_its_preview_copies_and_the_selection()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = OpenViewAndComponent(application, project);
        ProductInstanceId placed = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(parameters.ProductId, out var view));
            Assert.True(access.TryGetProduct(component, out var componentProduct));
            placed = view.NewProductInstance(componentProduct).Id;
        }, TransactionDescription.AddingProduct));
        var entityId = DrawnObject(application, project, parameters.ViewId, placed);
        var before = ModelSpace(application, parameters.Document);
        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entityId, [])]));
        application.Host.InputManager.Answer("here");

        TypeOnHost(application, "ELDEZA_ASSOCIATIVE_MOVE", parameters.Document);

        Assert.Contains(entityId, before);
        Assert.Equal(before, ModelSpace(application, parameters.Document));
        parameters.Document.SelectionSetManager.GetSelectionSet(out var selection);
        Assert.Empty(selection.Items);
        Assert.Equal(DemoStrings.SelectBasePointOr, application.Host.InputManager.Transcript[^1]);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task A_text_answered_for_the_insertion_point_ends_the_insert_command_and_uses_up_the_pick_so_the_next_run_has_no_component()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = OpenViewAndComponent(application, project);
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddProductInstanceCadCommandParameters(component));
        application.Host.InputManager.Answer("here");

        TypeOnHost(application, "ELDEZA_ADD_PRODUCT_INSTANCE", parameters.Document);
        var afterWrongAnswer = application.Host.InputManager.Transcript.Count(line => line == DemoStrings.NoComponentSelected);
        TypeOnHost(application, "ELDEZA_ADD_PRODUCT_INSTANCE", parameters.Document);

        Assert.Equal(0, afterWrongAnswer);
        Assert.Equal(DemoStrings.NoComponentSelected, application.Host.InputManager.Transcript[^1]);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    /// <summary>
    /// A named product with a space view and a component's product added to the project, and the view's drawing opened
    /// as Eldeza.CadViewDocuments's open handler opens it: the parameters Eldeza.CadCommands.Implementation's provider gives a command typed in that drawing, and the
    /// component's id.
    /// </summary>
    internal static (ProjectDocumentCommandParameters Parameters, ProductId Component) OpenViewAndComponent(StartedApplication application, IAsyncNestedLifetime project)
    {
        ViewId viewId = default;
        ProductId component = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            viewId = ViewEntitiesPasteTests.NewSpaceView(access.NewNamedProduct("Supply", null), "View1").Id;
            var componentProduct = access.NewProduct();
            componentProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            component = componentProduct.Id;
        }, TransactionDescription.AddingProduct));
        return (OpenView(application, project, viewId), component);
    }

    /// <summary>
    /// The view's drawing opened as Eldeza.CadViewDocuments's open handler opens it (the file name and projection its view data holds), once
    /// Eldeza.CadCommands.Implementation's parameters provider gives the drawing's parameters with its product's data loaded: those parameters.
    /// </summary>
    internal static ProjectDocumentCommandParameters OpenView(StartedApplication application, IAsyncNestedLifetime project, ViewId viewId)
    {
        var entry = new Factory<IConcurrentDataCacheWithCreation<ISpaceDwgViewData>>().Create(project).GetOrAddDataCacheEntry(viewId.AsUntyped());
        ISpaceDwgViewData? data = null;
        Assert.True(SpinWait.SpinUntil(() => entry.TryGetData(out data), TimeSpan.FromSeconds(20)));
        var host = application.Host;
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, data!.DwgFileName, data.ShowProjection), out var document));
        var provider = new Factory<IConcurrentProjectDocumentCommandParametersProvider>().Create(project);
        ProjectDocumentCommandParameters? parameters = null;
        // The view's product as the command checks it: its data and its category hierarchy loaded.
        bool Ready() => provider.TryGetParameters(document, out parameters) && parameters.ProductDataEntry.TryGetData(out var product) &&
            product.CategoryHierarchy.TryGetData(out _);
        for (var i = 0; i < 400 && !Ready(); i++)
        {
            Thread.Sleep(50);
            host.ContextExecutor.RunPending();
        }

        Assert.NotNull(parameters);
        return parameters;
    }

    /// <summary>
    /// An instance of the component put into the view's product: its id and the drawing's object the program draws for it.
    /// </summary>
    internal static (ProductInstanceId Instance, ObjectId Entity) PlaceAndDraw(StartedApplication application, IAsyncNestedLifetime project,
        ProjectDocumentCommandParameters parameters, ProductId component)
    {
        ProductInstanceId placed = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(parameters.ProductId, out var view));
            Assert.True(access.TryGetProduct(component, out var componentProduct));
            placed = view.NewProductInstance(componentProduct).Id;
        }, TransactionDescription.AddingProduct));
        return (placed, DrawnObject(application, project, parameters.ViewId, placed));
    }

    /// <summary>
    /// The drawing's object of the instance, once the program has drawn it.
    /// </summary>
    internal static ObjectId DrawnObject(StartedApplication application, IAsyncNestedLifetime project, ViewId viewId, ProductInstanceId instance)
    {
        var documents = new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project);
        ObjectId objectId = default;
        for (var i = 0; i < 400 && objectId.IsNull; i++)
        {
            Thread.Sleep(50);
            application.Host.ContextExecutor.RunPending();
            if (!documents.TryGetDocument(viewId, out var attached) || !attached.DwgViewDocumentObjectIdMap.TryGetObjectId(instance.AsUntyped(), out objectId))
            {
                objectId = default;
            }
        }

        Assert.False(objectId.IsNull);
        return objectId;
    }

    /// <summary>
    /// The ids in the drawing's model space.
    /// </summary>
    private static ObjectId[] ModelSpace(StartedApplication application, CadDocumentCookie document)
    {
        var openService = application.Host.OpenCadObjectService;
        using var table = openService.OpenBlockTableOrThrow(document.Database);
        using var space = openService.OpenModelSpaceOrThrow(table.Object);
        return space.Object.NewIterator().ToArray();
    }

    /// <summary>
    /// The command typed on the host's command table in the drawing, and what it left to the host's context run.
    /// </summary>
    internal static void TypeOnHost(StartedApplication application, string name, CadDocumentCookie document)
    {
        var host = application.Host;
        host.CadCommandManager.Invoke("ELDEZA_COMMON", name, host.CreateEnvironment(), document);
        host.ContextExecutor.RunPending();
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
