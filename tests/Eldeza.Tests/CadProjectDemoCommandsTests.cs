using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities.DebugDrawing;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 209's project commands run from the host's command table (107's mapper) in a project opened on the host stand-in:
/// undo and redo of a placed instance; the debug drawing switches on a view's drawing run as 107's document command
/// register runs them. (Prompts are answered in CadProjectDemoInsertCommandTests.)
/// </summary>
public sealed class CadProjectDemoCommandsTests : IDisposable
{
    private const string Group = "ELDEZA_COMMON";
    private const string Regen = "_REGEN\n";
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_placed_instance_is_taken_away_by_the_undo_command_and_back_by_the_redo_command_and_a_second_redo_prints_the_handler_s_error()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductInstanceId placed = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            placed = access.NewProduct().NewProductInstance(product).Id;
        }, TransactionDescription.AddingProduct));
        var host = application.Host;
        var document = host.DocManager.Open("Drawing1.dwg");

        host.CadCommandManager.Invoke(Group, "Eldeza_UNDO", host.CreateEnvironment(), document);
        var afterUndo = await Until(() => !Exists(repository, placed));
        host.CadCommandManager.Invoke(Group, "Eldeza_REDO", host.CreateEnvironment(), document);
        var afterRedo = await Until(() => Exists(repository, placed));
        host.CadCommandManager.Invoke(Group, "Eldeza_REDO", host.CreateEnvironment(), document);

        Assert.Equal((true, true), (afterUndo, afterRedo));
        Assert.True(await Until(() => host.InputManager.Transcript.Contains(Strings.NothingToRedo)));
    }

    [Fact]
    public async Task The_debug_switches_run_on_a_view_s_drawing_flip_the_project_s_drawing_settings_each_time_and_queue_a_regen()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (host, parameters) = (application.Host, ViewDrawingParameters(application, project));
        var configurator = new Factory<IConcurrentDebugDrawingConfigurator>().Create(project);
        var (normals, boxes) = (configurator.NormalDrawingSettings.ShowNormals, configurator.ShowBoundingBoxes);

        await Run(application, project, "ELDEZA_TOGGLE_DEBUG_NORMALS", parameters);
        await Run(application, project, "ELDEZA_TOGGLE_DEBUG_BOUNDING_BOXES", parameters);
        await Run(application, project, "ELDEZA_TOGGLE_DEBUG_NORMALS", parameters);

        Assert.Equal((normals, !boxes), (configurator.NormalDrawingSettings.ShowNormals, configurator.ShowBoundingBoxes));
        Assert.Equal([Regen, Regen, Regen], host.DocManager.SentStrings.Where(s => s.Document == parameters.Document).Select(s => s.String));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A space view's product added to the project, its data as 199's space view cache controller makes it, and a drawing
    /// opened on the host: the parameters 107's document command register hands a command run on the view's drawing
    /// (the register's own lookup needs 164's view document, whose representation context provider is not in the build).
    /// </summary>
    private static ProjectDocumentCommandParameters ViewDrawingParameters(StartedApplication application, IAsyncNestedLifetime project)
    {
        var repository = new Factory<IConcurrentRepository>().Create(project);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var view = access.NewProduct();
            Assert.True(view.TryAddPredefinedFamily<IViewPath>(out _) && view.TryAddPredefinedFamily<IDwgViewParameters>(out _) &&
                view.TryAddPredefinedFamily<ISpaceDwgViewParameters>(out _));
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        using var read = repository.ReadConnection();
        var product = read.GetProducts().Single();
        var facades = (IReadOnlyProductInstanceComposition)product;
        Assert.True(facades.TryGetPredefinedFacade<IViewPath>(out var path));
        Assert.True(facades.TryGetPredefinedFacade<IDwgViewParameters>(out var dwg));
        Assert.True(facades.TryGetPredefinedFacade<ISpaceDwgViewParameters>(out var space));
        var viewId = new ViewId(new RepositoryObjectId(product.Id.ModelId, new ModelObjectId(Guid.NewGuid())));
        var view = CachelessDataCacheEntry.FromData(viewId.AsUntyped(), (ISpaceDwgViewData)new SpaceDwgViewData(path, CategoryHierarchy.Empty, product.Id, [], dwg, space, null));
        return new ProjectDocumentCommandParameters(application.Host.DocManager.Open("View1.dwg"), viewId, view,
            CachelessDataCacheEntry.FromData(product.Id.AsUntyped(), (IProductData)new ViewProduct(product.Id.AsUntyped())));
    }

    /// <summary>
    /// The project's document command of that name, as the project resolves it for 107's register, run as the register
    /// runs it once it has the parameters.
    /// </summary>
    private static async Task Run(StartedApplication application, IAsyncNestedLifetime project, string name, ProjectDocumentCommandParameters parameters)
    {
        var command = new Factory<IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider>>().Create(project)
            .Single(p => p.CommandDescription.Name == name).ProjectDocumentCommand;
        Assert.True(command.CanExecute(new ProjectDocumentCommandCanExecuteParameters(parameters.ProductDataEntry), out _));
        using var provider = new CadCommandEnvironmentProvider(
            new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment()));
        await command.InvokeAsync(provider, parameters);
    }

    private static bool Exists(IConcurrentRepository repository, ProductInstanceId id)
    {
        using var read = repository.ReadConnection(false);
        return read.TryGetProductInstance(id, out _);
    }

    private static async Task<bool> Until(Func<bool> condition)
    {
        for (var i = 0; i < 200 && !condition(); i++)
        {
            await Task.Delay(50);
        }

        return condition();
    }

    /// <summary>
    /// The view's product as the product cache holds it, for the command parameters 107 hands the command.
    /// </summary>
    private sealed record ViewProduct(InstanceId Id) : IProductData, IProductName
    {
        public IProductName ProductName => this;
        public string Name => "View";
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => null!;
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        public FamilyId FamilyId => default;
    }
}
