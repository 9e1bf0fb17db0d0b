/*
 * Resolves the project explorer's context menu commands from a project lifetime opened on a
 * temporary folder, then checks both which tree items each command accepts and what it writes to
 * the model. Add 2D view is run through its registered executor's own ExecuteAsync, reached by
 * reflection, and the model is polled until the command bus has applied the new view. Apply view
 * template is checked for CanExecute; its picking view model is then filled from the client cache,
 * and the chosen template is sent as a command. Each method shares OpenProject for the lifetime
 * and Commands for the menu list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.Product.Gui;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.RepositoryCommands.Client;
using System.Threading;
using ExplorerStrings = Eldeza.ProjectExplorer.Resources.Strings;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectDemo's context menu commands as the project explorer reaches them, in a project lifetime of the started application.
/// </summary>
public sealed class ExplorerContextMenuCommandsTests : IDisposable
{
    /// <summary>
    /// There is one folder per test case, since xUnit creates a new instance for each; Dispose
    /// deletes it if it exists.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Add_2D_view_on_a_component_adds_a_projected_view_named_2D_view_to_the_product_in_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var product = default(ProductId);
        // The transaction sets the product id through the closure, and its success is asserted
        // before the id is used.
        Assert.True(repository.TryExecuteTransaction(access => product = access.NewProduct().Id, TransactionDescription.AddingProduct));
        // The item sits in the Components category, the only one where the add-view commands are
        // offered (see Views_are_added_to_components_only).
        var item = new ProductItem("Fan", product, new Factory<IProductItemClickHandler>().Create(project), new(ConstantList.Create(BuiltInCategories.Components)), new RepositoryItemComparer());

        var command = Commands(project).Single(c => c.Id == "Add2DViewContextMenuCommand");
        // Eldeza.ContextMenu's menu and command hand the executor a WPF owner window, a type that cannot load here: the test enters at
        // the registered executor's own step for one item.
        var executor = command.GetType().GetProperty("Executor", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(command)!;
        // Picks the single non-public ExecuteAsync declared on the executor's own type; Single
        // throws if there are none or several. The returned object is cast to Task and awaited.
        await (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Single(m => m.Name == "ExecuteAsync").Invoke(executor, [item])!;

        // The executor only sends the command: the test reads the model until the command bus has applied it.
        await Poll.Whether(() => AddedViews(repository, product).Length != 0);
        // Exactly one view was added, named "2D view", with its projection shown.
        Assert.Equal([("2D view", true)], AddedViews(repository, product));
    }

    /// <summary>
    /// Lists the product's space DWG views as name and ShowProjection pairs. The read connection is
    /// disposed on return, so each poll opens a new one.
    /// </summary>
    private static (string Name, bool ShowProjection)[] AddedViews(IConcurrentRepository repository, ProductId product)
    {
        using var read = repository.ReadConnection(false);
        // The assertion fails the test if the product cannot be read.
        Assert.True(read.TryGetProduct(product, out var readProduct));
        return readProduct.ModelViewsRead.OfType<IReadOnlyProductSpaceDwgView>()
            .Select(v => (v.GetPredefinedFacadeOrThrow<IViewPath>().ViewName, v.GetPredefinedFacadeOrThrow<ISpaceDwgViewParameters>().ShowProjection)).ToArray();
    }

    [Fact]
    public async Task Views_are_added_to_components_only()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        // The filter keeps ids that start with "Add" and contain "DView", such as
        // Add2DViewContextMenuCommand; exactly two must match.
        var addView = Commands(project).Where(c => c.Id.StartsWith("Add", StringComparison.Ordinal) && c.Id.Contains("DView", StringComparison.Ordinal)).ToArray();
        // A category counts as offered only if every matching command accepts an item in it. The
        // items differ only in category, with an empty product id.
        bool Offered(CategoryName category) => addView.All(c => c.CanExecute([new ProductItem("Fan", ProductId.Empty, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer())]));

        Assert.Equal(2, addView.Length);
        // Components is the only category that passes; DocumentationSets and Template fail.
        Assert.Equal([true, false, false], new[] { BuiltInCategories.Components, BuiltInCategories.DocumentationSets, BuiltInCategories.Template }.Select(Offered));
    }

    [Fact]
    public async Task Apply_view_template_is_offered_on_projected_component_views_and_applies_the_project_template_picked_in_its_window_s_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId target = default, section = default;
        ProductId plans = default;
        // Builds three products. Fan has the projected target view, and Plans is a template with a
        // projected view. Sections is a template whose view has no projection, which is the
        // section case.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            target = ProjectedView(access.NewNamedProduct("Fan", null), "Fan view").Id;
            var template = access.NewNamedProduct("Plans", null);
            template.AddFamilyOrThrow<IDwgViewTemplate>();
            ProjectedView(template, "Plan");
            plans = template.Id;
            var unprojected = access.NewNamedProduct("Sections", null);
            unprojected.AddFamilyOrThrow<IDwgViewTemplate>();
            section = ViewEntitiesPasteTests.NewSpaceView(unprojected, "Section").Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentClientRepository>().Create(project);
        // Looks up a view's data in the client repository's product data. It returns null until
        // the client has loaded that product and view.
        IViewData? ViewData(ViewId id) => client.GetProductsData().Products.SelectMany(p => p.TryGetData(out var data) ? data.Views : [])
            .FirstOrDefault(v => new ViewId(v.Id).Equals(id)) is { } entry && entry.TryGetData(out var viewData) ? viewData : null;
        // Waits up to 20 seconds for the client cache to hold both views, because the items below
        // are built from that data.
        Assert.True(SpinWait.SpinUntil(() => ViewData(target) != null && ViewData(section) != null, TimeSpan.FromSeconds(20)));
        ViewItem Item(ViewId id, CategoryName category) => new(ViewData(id), id, category,
            new Factory<IConcurrentViewIconProvider>().Create(project), new Factory<IConcurrentViewItemClickHandler>().Create(project));

        var command = Commands(project).Single(c => c.Id == "ApplyDwgViewTemplateContextMenuCommand");
        // The command accepts the projected view under Components. It refuses the unprojected
        // section and the same projected view under Template.
        Assert.Equal([true, false, false], new[] { Item(target, BuiltInCategories.Components), Item(section, BuiltInCategories.Components),
            Item(target, BuiltInCategories.Template) }.Select(item => command.CanExecute([item])));

        // The executor shows the view model in a WPF window, which cannot load here; it then sends the picked template.
        IApplyDwgViewTemplateViewModel viewModel = null!;
        // Builds a new view model on each spin until its templates include the project templates
        // category. Until then, the client data may not list Plans yet.
        Assert.True(SpinWait.SpinUntil(() => (viewModel = new Factory<IApplyDwgViewTemplateViewModel>().Create(project)).Templates
            .Any(t => t.CategoryName == ExplorerStrings.ProjectTemplates), TimeSpan.FromSeconds(20)));
        // Sections also carries the template family, yet exactly one project template must appear,
        // and it must be Plans.
        viewModel.SelectedTemplate = Assert.Single(viewModel.Templates, t => t.CategoryName == ExplorerStrings.ProjectTemplates);
        Assert.Equal("Plans", viewModel.SelectedTemplate.Value.Name);
        // SendCommand does not wait for the result, so the spin below polls the model.
        new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .SendCommand(new ApplyDwgViewTemplateCommand(target, viewModel.SelectedTemplate.Value.ProductId));

        // Holds once the target view's current template facade points at the Plans product, or
        // fails after 20 seconds.
        Assert.True(SpinWait.SpinUntil(() =>
        {
            using var read = repository.ReadConnection(false);
            return read.TryGetProductView(target, out var view) && view.TryGetPredefinedFacade<ICurrentDwgViewTemplate>(out var current) &&
                current.TemplateProductId.Equals(plans);
        }, TimeSpan.FromSeconds(20)));
    }

    /// <summary>
    /// Adds a space view and turns ShowProjection on through the editable facade. It is called only
    /// inside the transaction above.
    /// </summary>
    private static IProductSpaceDwgView ProjectedView(Eldeza.ModelsRepository.Products.IProduct product, string name)
    {
        var view = ViewEntitiesPasteTests.NewSpaceView(product, name);
        ((IProductView)view).GetPredefinedFamilyOrThrow<ISpaceDwgViewParameters>().EditableFacade().SetProperty(p => p.ShowProjection, true);
        return view;
    }

    /// <summary>
    /// Creates the data folder, then a project lifetime registering the configuration and its
    /// location as instances.
    /// </summary>
    private async Task<IAsyncNestedLifetime> OpenProject(StartedApplication application)
    {
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        IRegistration[] all = [new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)];
        return await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(all.ToConstantList());
    }

    /// <summary>
    /// Resolves a new command list from the given lifetime; it is internal so other test classes
    /// can reuse it.
    /// </summary>
    internal static IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>> Commands(ILifetime project) =>
        new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project);

    public void Dispose()
    {
        // A case that failed before OpenProject leaves no folder, so the existence check avoids
        // deleting a missing folder.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
