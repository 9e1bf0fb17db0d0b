/*
 * Replays the two construction problem fixes, the bindings fix and the mappings fix, without their
 * windows. Each test sets up constructions through commands and places elements or instances
 * through transactions. It then waits, up to 20 seconds each, until the project's cache,
 * notification log or mappings provider reports the problem. After that it runs the analysis
 * command, builds the fix view model, makes or keeps the choice, and executes the view model's
 * command. Finally it reads the bound or mapped construction back from the repository. Helpers
 * from ConstructionsReactorsTests and ConstructionMappingToHostTests are reused.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Constructions;
using Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Notification;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.ClientCommands's construction problems fixes as the project reaches them: the fix request a problem notification's button publishes
/// goes to the project's fix request handler, whose bindings and mappings fixes show a WPF window on their view models; here
/// the steps around the window are taken as the fixes take them (the project's data, the analysis command, the view model,
/// the user's choice, the view model's command) and the result is read back from the model.
/// </summary>
public sealed class ConstructionProblemsFixTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_element_bound_to_a_level_outside_the_model_s_tree_is_rebound_by_the_fix_to_the_level_its_height_suggests()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The fix request a notification's Fix button publishes goes to the project's handler, started with the project.
        Assert.IsType<ConcurrentConstructionFixRequestHandler>(new Factory<IConcurrentEventSubscriber<object, ConstructionFixRequestedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>>().Create(project));
        var building = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        // The level becomes a structure child of the building, placed by
        // ConstructionsReactorsTests.At at 3 m.
        Output(await Client(project).ExecuteCommandAsync(new InsertConstructionAsStructureChildCommand(building, level, ConstructionsReactorsTests.At(new Meter(3)))));
        // The level's instance lives inside the building product, not in any model.
        var levelInBuilding = ConstructionsReactorsTests.SingleInstanceOf(project, building);
        var model = NewModelProduct(project, "Model");
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(model, building, TransformationMatrix.Identity)));
        // The element is bound to the building product's level instance, not to one in the model's
        // own tree. That is the binding outside the tree the fix must resolve.
        var element = NewElement(project, model, levelInBuilding);

        // What the bindings fix does around its window: the project's bindings outside tree, the analysis, the view model.
        var cache = new Factory<IConcurrentDataCache<ProjectConstructionBindingsOutsideTreeData>>().Create(project);
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        ProductConstructionBindingsOutsideTreeData? listed = null;
        // Polls until the cache has this repository's entry listing the model. The matching entry
        // is captured inside the condition.
        Assert.True(SpinWait.SpinUntil(() => cache.TryGetCachedData(repositoryId, out var data)
            && (listed = data.ProductsWithBindingsOutsideTree.FirstOrDefault(p => p.Product.ModelId == model)) != null, TimeSpan.FromSeconds(20)));
        // Eldeza.Constructions.ClientLogic's notifier shows the model's problem with the Fix button that publishes the request.
        var log = new Factory<IConcurrentNotificationLog>().Create(project);
        // The model's problem must appear as an ongoing Error message named after "Model", with a
        // resolve action titled "Fix".
        Assert.True(SpinWait.SpinUntil(() => log.OngoingMessages.Any(m => m.Message.Contains("Model") &&
            (m.NotificationLevel, m.ResolveAction?.Title) == (NotificationLevel.Error, "Fix")), TimeSpan.FromSeconds(20)));
        // listed is non-null here, because the wait only succeeds after it has been set.
        var analysis = Output(await Client(project).ExecuteCommandAsync(new AnalyzeConstructionBindingsOutsideTreeCommand(model, listed!.BoundOutsideTreeObjects)));
        var viewModel = new ConstructionBindingsFixViewModel(model, "Model", analysis);
        var row = Assert.Single(viewModel.Rows);
        // The preselected option is captured before the command runs, because it is the suggestion
        // under test.
        var suggested = row.SelectedOption;
        Output(await Client(project).ExecuteCommandAsync(viewModel.BuildCommand()));

        // The suggestion's path joins each construction's name and number: "Building A" with "1",
        // then "Level 1" with "1", gives "Building A 1 / Level 1 1".
        Assert.Equal((FixRowStatus.WillBeFixed, "Building A 1 / Level 1 1"), (row.Status, suggested.Text));
        Assert.True(viewModel.CanAccept);
        // The candidate whose path matches the suggestion must be the construction the element is
        // bound to now.
        Assert.Equal(Assert.Single(analysis.BindingCandidates.AsReadOnly(), c => c.Path.Text == suggested.Text).ConstructionId, BoundConstruction(project, element));
    }

    [Fact]
    public async Task An_instance_mapped_to_a_removed_root_of_its_host_is_mapped_by_the_fix_to_the_host_s_new_root()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var host = NewModelProduct(project, "Model");
        var section = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section A", "1")));
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(host, section, TransformationMatrix.Identity)));
        // The component has the same section as its root, so it can be mapped to the host's root.
        var component = NewModelProduct(project, "Model");
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(component, section, TransformationMatrix.Identity)));
        var instance = ConstructionMappingToHostTests.NewInstanceOf(project, host, component);
        var oldRoot = SingleConstructionOf(project, host);
        // The instance is first mapped to the host's original root instance.
        Output(await Client(project).ExecuteCommandAsync(new MapToHostConstructionCommand(new InstanceConstructionMapping(instance, oldRoot,
            new NestedConstructionBindingTargets(ConstantList<NestedConstructionBindingTarget>.Empty),
            new NestedConstructionBindingRemovals(ConstantList<ProductInstanceId>.Empty)))));
        // Removing that root leaves the instance mapped to a construction the host no longer
        // holds.
        RemoveInstance(project, host, oldRoot);
        // A new root instance of the same section takes its place, so the new root is a valid
        // remap target.
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(host, section, TransformationMatrix.Identity)));
        var newRoot = SingleConstructionOf(project, host);

        // What the mappings fix does around its window: the instances to remap (the project's mappings), the analysis, the view model.
        var mappings = new Factory<IProductConstructionMappingsProvider>().Create(project);
        var toRemap = ConstantList<InstanceToRemap>.Empty;
        // Polls until the mappings provider has the project's mappings, the host's mappings are
        // among them, and at least one instance needs remapping. toRemap is captured inside the
        // condition.
        Assert.True(SpinWait.SpinUntil(() => mappings.TryFindProjectMappings(out var projectMappings)
            && projectMappings.ProductMappings.FirstOrDefault(p => p.ProductId.ModelId == host).Mappings is { } hostMappings
            && (toRemap = ConstructionRemapping.SelectInstancesToRemap(projectMappings, hostMappings, out _)).Count > 0, TimeSpan.FromSeconds(20)));
        Assert.Equal(instance, Assert.Single(toRemap.AsReadOnly()).Id);
        var analysis = Output(await Client(project).ExecuteCommandAsync(new AnalyzeConstructionMappingsCommand(host, ConstantSet.Create(instance))));
        // "Host" is only the display name the view model is given.
        var viewModel = new ConstructionMappingsFixViewModel(host, "Host", analysis.Instances, analysis.MappedInstances, toRemap);
        var row = Assert.Single(viewModel.Rows);
        // Stands in for the user's choice: the single option whose construction is the new root.
        row.SelectedOption = Assert.Single(row.Options, o => o.TryGetConstruction(out var c) && c.ConstructionId == newRoot);
        Output(await Client(project).ExecuteCommandAsync(viewModel.BuildCommand()));

        Assert.Equal((FixRowStatus.WillBeFixed, true), (row.Status, viewModel.CanAccept));
        Assert.Equal(newRoot, ConstructionMappingToHostTests.MappedConstruction(project, host, instance));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Returns the one nested instance whose product has a construction family. Single fails if the
    /// product has none or several.
    /// </summary>
    private static ProductInstanceId SingleConstructionOf(IAsyncNestedLifetime project, ModelId product)
    {
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(product, out var owner));
        return Assert.Single(owner.NestedInstances, i => i.Product.ContainsPredefinedFamilies<IConstruction>()).Id;
    }

    /// <summary>
    /// An element at 4.5 m in the model, bound to the given construction.
    /// </summary>
    private static ProductInstanceId NewElement(IAsyncNestedLifetime project, ModelId owner, ProductInstanceId construction)
    {
        // The id is set inside the transaction, and the Assert.True around it fails before the
        // default value could be returned.
        ProductInstanceId id = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var part = access.NewNamedProduct("Element", null);
            part.AddFamilyOrThrow<ISpaceGraphicModel>();
            Assert.True(access.TryGetProduct(owner, out IProduct? product, ObjectAccessStrategy.Available));
            var instance = product.NewProductInstance(part);
            Assert.True(instance.TryGetPredefinedFamily<ISpaceGraphicModel>(out var spaceModel));
            // ConstructionsReactorsTests.At gives the element's transform for 4.5 m, above the
            // level placed at 3 m.
            spaceModel.EditableFacade().SetProperty(model => model.Transformation, ConstructionsReactorsTests.At(new Meter(4.5)));
            // The binding family is taken even if it is not attached, and its construction id is
            // set to the given construction.
            instance.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().EditableFacade().SetProperty(binding => binding.ConstructionId, construction);
            id = instance.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id;
    }

    private static void RemoveInstance(IAsyncNestedLifetime project, ModelId owner, ProductInstanceId instance)
    {
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(owner, out var product));
            // Single fails if the owner holds no instance with this id. The removal itself must
            // report success.
            Assert.True(product.RemoveProductInstance(product.NestedInstances.Single(i => i.Id == instance)));
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
    }

    private static ProductInstanceId BoundConstruction(IAsyncNestedLifetime project, ProductInstanceId element)
    {
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductInstance(element, out var bound));
        // Reads the element's binding, attached or not, and returns its construction id.
        return bound.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().Facade().ConstructionId;
    }
}
