using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadConnectionPoints.Commands;
using Eldeza.CadConnectionPoints.Commands.ViewModels;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Container;
using Eldeza.Core;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProductCategorization.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;
using CommandStrings = Eldeza.CadConnectionPoints.Commands.Resources.Strings;
using MapperStrings = Eldeza.CadCommands.Implementation.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 075's connection points command: the started application hands it to the host through 107's
/// mapper, whose placeholder refuses it with no project open. Typed in a view's drawing the program
/// opened, its pick names its WPF dialog, which does not load here, and 205's convert handler is out
/// of the build, so past the pick the run is followed on the parameters 107's provider gives the
/// drawing, with a stand-in pick and a stand-in client.
/// </summary>
public sealed class CadConnectionPointsCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_started_application_hands_the_command_to_the_host_which_runs_it_with_no_project_as_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        var command = Assert.IsType<ModalCadCommand>(application.Host.CadCommandManager.Commands.Single(c => c.Name == "ELDEZA_CONVERT_CONNECTION_POINTS"));
        Assert.Equal(("ELDEZA_COMMON", CommandStrings.ConvertConnectionPoints, ModalCadCommandType.ModalProhibited), (command.Group, command.Description, command.Type));

        await using var lifetime = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_CONVERT_CONNECTION_POINTS", application.Host.CreateEnvironment(), application.Host.DocManager.Open("Drawing1.dwg"));

        var notification = await notifications.Next();
        Assert.Equal((NotificationLevel.Warning, MapperStrings.ProjectNotOpenWarning), (notification.Level, notification.Message));
    }

    [Fact]
    public void A_sketch_row_starts_on_the_first_component_refuses_a_null_one_and_needs_one_to_choose_from()
    {
        var first = new CategorizedProduct(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())), "Project", "A");
        var row = new SketchToPointRowViewModel("Sketch1", new ProjectAndStandardProductCollection([first], [], null));

        Assert.Same(first, row.SelectedPoint);
        Assert.Throws<ArgumentNullException>(() => row.SelectedPoint = null!);
        Assert.Throws<InvalidOperationException>(() => new SketchToPointRowViewModel("Sketch1", new ProjectAndStandardProductCollection([], [], null)));
    }

    [Fact]
    public async Task The_command_asks_for_a_component_for_the_view_s_product_and_sends_only_a_chosen_one_for_conversion()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);

        // Typed on the host, 107's register hands the command the view's parameters; the program's pick names its WPF
        // window, which does not load here: the register posts that failure to the log.
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_CONVERT_CONNECTION_POINTS", parameters.Document);
        Assert.True(SpinWait.SpinUntil(() => application.LoggedErrors().Any(error => error.Contains("PresentationFramework") &&
            error.Contains("ConnectionPointProductProvider.TryGetConnectionPointProductIdAsync")), TimeSpan.FromSeconds(20)),
            string.Join("\n", application.LoggedErrors()));

        // Past the pick, followed on the same parameters with a stand-in pick and client.
        var chosen = new ModelId(Guid.NewGuid());
        var client = new CommandsClient();
        var productProvider = new ProductProvider();

        foreach (var choice in new ModelId?[] { null, chosen })
        {
            productProvider.Choice = choice;
            await application.RunCommand(async provider =>
                await new ConvertConnectionPointsCadCommand(client, productProvider, new Validator()).InvokeAsync(provider, parameters));
        }

        Assert.Equal(parameters.ProductId, productProvider.Target);
        Assert.Equal(chosen, Assert.IsType<ConvertConnectionPointsCommand>(Assert.Single(client.Sent)).ConnectionProductId);
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task The_add_window_s_components_follow_the_project_s_cached_products_but_the_view_s_own()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        Product target = new(NewId(), "Target"), point = new(NewId(), "Point");

        var viewModel = new Factory<ModelId, IConcurrentAddConnectionPointViewModel>().Create(project, target.Id.DataObjectId.ModelId);
        new Factory<IConcurrentDataCacheInternal<IProductsWithConnectionPointOptionData>>().Create(project)
            .PushData(repositoryId, new ProductsWithConnectionPointOptionData([target, point]));

        // The view model changes its collection on the UI thread, where the window reads it.
        var dispatcher = new Factory<IConcurrentUIDispatcherManager>().Create(project);
        (bool Point, bool Target) Listed()
        {
            (bool, bool) listed = default;
            dispatcher.Invoke(() => listed = (viewModel.AllConnectionPointsProducts.ProjectContainsItem(point.Id.DataObjectId.Id),
                viewModel.AllConnectionPointsProducts.ProjectContainsItem(target.Id.DataObjectId.Id)));
            return listed;
        }

        await Poll.Whether(() => Listed().Point);

        Assert.Equal((true, false), Listed());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    private sealed record Product(InstanceId Id, string Name) : IDataCacheEntry<IProductData>, IProductData, IProductName
    {
        public Type DataIfaceId => typeof(IProductData);
        public IProductData GetData() => this;
        public IProductName ProductName => this;
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => null!;
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        public FamilyId FamilyId => default;
    }

    private sealed class ProductProvider : IConnectionPointProductProvider
    {
        public ModelId? Choice { get; set; }

        public ModelId Target { get; private set; }

        public CadTask<ModelId?> TryGetConnectionPointProductIdAsync(CadCommandEnvironmentProvider provider, ModelId targetProductId)
        {
            Target = targetProductId;
            return CadTask.FromResult(Choice);
        }

        public CadTask<IReadOnlyDictionary<string, ModelId>> GetConnectionPointProductIdsForSketchesAsync(CadCommandEnvironmentProvider provider, ModelId targetProductId, IReadOnlyList<string> sketchNames) =>
            throw new InvalidOperationException();
    }

    private sealed class CommandsClient : IConcurrentRepositoryCommandsClient
    {
        public List<object> Sent { get; } = [];

        public Task<ICommandResult<TOutput>> ExecuteCommandAsync<TOutput>(IRepositoryCommand<TOutput> command) => throw new InvalidOperationException();

        public void SendCommand<TOutput>(IRepositoryCommand<TOutput> command) => Sent.Add(command);

        public void SendCommand<TOutput>(IRepositoryCommand<IFallibleCommandOutput<TOutput>> command) => Sent.Add(command);
    }

    private sealed class Validator : IConcurrentModelProjectDocumentCommandExecutionValidator
    {
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
        {
            errorString = "";
            return true;
        }
    }
}
