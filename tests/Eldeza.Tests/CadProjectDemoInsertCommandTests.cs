using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.Constructions.Commands;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using DemoStrings = Eldeza.CadProjectDemo.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 209's insert and associative move commands on a view's drawing, run as 107's document command register runs them (the
/// register's own look-up of the drawing's view needs 164's view document, not made in this build); prompts are answered
/// through 203's input manager (User32 stand-in) and the host's jig stand-in.
/// </summary>
public sealed class CadProjectDemoInsertCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_picked_in_the_explorer_and_a_point_answered_is_inserted_into_the_view_s_product()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = ViewAndComponent(application, project);
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddProductInstanceCadCommandParameters(component));
        application.Host.InputManager.Answer(new CadPoint3D(2000, 3000, 0));

        // 189's handler answers the construction query (the component is in no construction tree), then 205's inserts it.
        await Run(application, project, "ELDEZA_ADD_PRODUCT_INSTANCE", parameters);

        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_ADD_PRODUCT_INSTANCE"));
        Assert.Contains(application.Host.InputManager.Transcript, line => line.Contains(DemoStrings.SelectInsertionPoint));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(parameters.ProductId, out var destination));
        var instance = Assert.Single(destination.NestedInstances);
        Assert.Equal(component, instance.Product.Id);
    }

    [Fact]
    public async Task A_text_answered_for_the_move_s_base_point_ends_the_associative_move_erasing_its_preview_copies_and_the_selection()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = ViewAndComponent(application, project);
        var openService = application.Host.OpenCadObjectService;
        ObjectId entityId;
        using (var blockTable = openService.OpenBlockTableOrThrow(parameters.Document.Database))
        using (var modelSpace = openService.OpenModelSpaceOrThrow(blockTable.Object, OpenMode.ForWrite))
        using (var entity = CadPrimitivesFactory.CreateEntity(modelSpace.Object.NewEntry<SpaceRigidViewEntity>()).Append().ToCookie())
        {
            entityId = entity.Object.ObjectId;
        }

        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entityId, [])]));
        application.Host.InputManager.Answer("here");

        await Run(application, project, "ELDEZA_ASSOCIATIVE_MOVE", parameters);

        using var table = openService.OpenBlockTableOrThrow(parameters.Document.Database);
        using var space = openService.OpenModelSpaceOrThrow(table.Object);
        Assert.Equal([entityId], space.Object.NewIterator());
        parameters.Document.SelectionSetManager.GetSelectionSet(out var selection);
        Assert.Empty(selection.Items);
        Assert.Equal(DemoStrings.SelectBasePointOr, application.Host.InputManager.Transcript[^1]);
    }

    [Fact]
    public async Task A_text_answered_for_the_insertion_point_ends_the_insert_command_and_uses_up_the_pick_so_the_next_run_has_no_component()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = ViewAndComponent(application, project);
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new AddProductInstanceCadCommandParameters(component));
        application.Host.InputManager.Answer("here");

        await Run(application, project, "ELDEZA_ADD_PRODUCT_INSTANCE", parameters);
        var afterWrongAnswer = application.Host.InputManager.Transcript.Count(line => line == DemoStrings.NoComponentSelected);
        await Run(application, project, "ELDEZA_ADD_PRODUCT_INSTANCE", parameters);

        Assert.Equal(0, afterWrongAnswer);
        Assert.Equal(DemoStrings.NoComponentSelected, application.Host.InputManager.Transcript[^1]);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A space view's product and a component's product added to the project, the view's data as 199's space view cache
    /// controller makes it, and the view's drawing opened on the host: the parameters 107's register hands a command run on
    /// the drawing, and the component's id.
    /// </summary>
    internal static (ProjectDocumentCommandParameters Parameters, ProductId Component) ViewAndComponent(StartedApplication application, IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var view = access.NewProduct();
            viewId = view.NewView<IProductSpaceDwgView>().Id;
            Assert.True(view.TryAddPredefinedFamily<IViewPath>(out _) && view.TryAddPredefinedFamily<IDwgViewParameters>(out _) &&
                view.TryAddPredefinedFamily<ISpaceDwgViewParameters>(out _));
            access.NewProduct().AddFamilyOrThrow<ISpaceGraphicModel>();
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        var products = read.GetProducts().ToArray();
        var product = products.Single(p => ((IReadOnlyProductInstanceComposition)p).TryGetPredefinedFacade<IViewPath>(out _));
        var facades = (IReadOnlyProductInstanceComposition)product;
        Assert.True(facades.TryGetPredefinedFacade<IViewPath>(out var path));
        Assert.True(facades.TryGetPredefinedFacade<IDwgViewParameters>(out var dwg));
        Assert.True(facades.TryGetPredefinedFacade<ISpaceDwgViewParameters>(out var space));
        var view = CachelessDataCacheEntry.FromData(viewId.AsUntyped(), (ISpaceDwgViewData)new SpaceDwgViewData(path, CategoryHierarchy.Empty, product.Id, [], dwg, space, null));
        var parameters = new ProjectDocumentCommandParameters(application.Host.DocManager.Open("View1.dwg"), viewId, view,
            CachelessDataCacheEntry.FromData(product.Id.AsUntyped(), (IProductData)new ViewProduct(product.Id.AsUntyped())));
        return (parameters, products.Single(p => p != product).Id);
    }

    /// <summary>
    /// The project's document command of that name, as the project resolves it for 107's register, run as the register
    /// runs it once it has the parameters.
    /// </summary>
    internal static async Task Run(StartedApplication application, IAsyncNestedLifetime project, string name, ProjectDocumentCommandParameters parameters)
    {
        var command = new Factory<IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider>>().Create(project)
            .Single(p => p.CommandDescription.Name == name).ProjectDocumentCommand;
        Assert.True(command.CanExecute(new ProjectDocumentCommandCanExecuteParameters(parameters.ProductDataEntry), out _));
        using var provider = new CadCommandEnvironmentProvider(
            new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment()));
        await command.InvokeAsync(provider, parameters);
    }

    /// <summary>
    /// The view's product (a model's: in no category) as the product cache holds it, for the command parameters 107 hands the command.
    /// </summary>
    private sealed record ViewProduct(InstanceId Id) : IProductData, IProductName
    {
        public IProductName ProductName => this;
        public string Name => "View";
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => CachelessDataCacheEntry.FromData(Id, Eldeza.ModelsRepository.BasicData.CategoryHierarchy.Empty);
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        public FamilyId FamilyId => default;
    }
}
