using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.AutomaticTraceRouting;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadAutomaticTraceRouting.Commands;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.CadTraceRouting.Common;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Pipe.Events;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.Ventilation.Commands;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Views;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using CommandStrings = Eldeza.CadAutomaticTraceRouting.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadAutomaticTraceRouting.Commands's automatic trace routing command, on the host's command table through Eldeza.CadCommands.Implementation's mapper, and the route it inserts
/// between two connection points: the route trace information Eldeza.CadTraceRouting.Common gathers for the view, the trace parameters of the two
/// traces (Eldeza.CadAutomaticTraceRouting.Commands), the routes Eldeza.AutomaticTraceRouting.Implementation finds on the products the routing view model's tree holds checked, and the chosen route
/// inserted by Eldeza.Editor.Pipe.Reactors's handler. Its settings window and its variant selection window are WPF and are not run here.
/// </summary>
public sealed class AutomaticallyRouteTraceCadCommandTests : IDisposable
{
    private static readonly TraceSystemAndConstruction NoSystem = new(ProductId.Empty, ProductInstanceId.Empty);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_command_is_on_the_host_and_the_route_between_two_segment_ends_is_inserted_as_straight_segments_and_an_elbow()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var command = new Factory<IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider>>().Create(project)
            .Single(p => p.CommandDescription.Name == "ELDEZA_AUTOROUTETRACE").ProjectDocumentCommand;
        Assert.IsType<AutomaticallyRouteTraceCadCommand>(command);
        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_AUTOROUTETRACE"));
        var (repository, client, model) = await ClosingTraceSegmentTests.Seed(project);
        var start = await Segment(client, model, At(0, 0), At(3, 0));
        var end = await Segment(client, model, At(6, 6), At(6, 3));
        var connections = new AutomaticTraceRouteTerminalConnections(start, end);
        // What the command and its routing view model do once the two connection points are picked. The system and
        // construction are those the segments were inserted with: Eldeza.Editor.Pipe.Reactors's trace settings handler answers only for a trace
        // holding a repeater, and the segments its next-segment handler inserts hold none.
        var info = await new Factory<IConcurrentRouteTraceInfoCreator>().Create(project).CreateAsync(HostId(repository, model), model.View);
        var viewModel = new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutingViewModel>().Create(project, info);
        var checkedProducts = viewModel.AvailableTraceRoutingProductsViewModel.GetCheckedProductIds();
        var routes = await new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutesProvider>().Create(project, info).ProvideRoutesAsync(connections,
            new AutomaticTraceRoutesParameters(15, null), RoutedProductFilter.AnyProductAllowed.AddExplicitlyAllowedProductsFiltering(checkedProducts),
            checkedProducts, CancellationToken.None);
        Assert.False(routes.IsEmpty);
        var inserted = await client.ExecuteCommandAsync(new InsertAutomaticTraceRouteCommand(routes[0], NoSystem, model.View, model.Host))
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(inserted.TryGetFallibleCommandOutput(out var errors, out _), string.Join("; ", errors));
        var products = NestedProducts(repository, model);
        // The route's straight elements go on the two segments' free ends and are merged into them.
        Assert.Equal(3, routes[0].Elements.Count);
        Assert.Equal(["duct", "duct", "elbow"], products.Select(product => product == model.Duct ? "duct" : product == model.Elbow ? "elbow" : "other").Order());
    }

    /// <summary>
    /// The products offered for routing: the straight sections first, holding the duct (its ends mirror each other), then
    /// the joint elements; all checked.
    /// </summary>
    [Fact]
    public async Task The_straight_sections_lead_the_products_offered_and_every_product_starts_checked()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, _, model) = await ClosingTraceSegmentTests.Seed(project);
        var info = await new Factory<IConcurrentRouteTraceInfoCreator>().Create(project).CreateAsync(HostId(repository, model), model.View);

        var groups = new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutingViewModel>().Create(project, info).AvailableTraceRoutingProductsViewModel.ProductGroups;

        Assert.Equal(CommandStrings.StraightSection, groups[0].Name);
        Assert.Equal(model.Duct, Assert.Single(groups[0].Products).Product.ProductId.ModelId);
        Assert.Contains(groups.Skip(1).SelectMany(group => group.Products), product => product.Product.ProductId.ModelId == model.Elbow);
        Assert.All(groups, group => Assert.True(group.IsChecked));
    }

    /// <summary>
    /// The command typed on the host in the view's drawing opened as the program opens it stops at its settings window (WPF,
    /// which does not load here; Eldeza.CadCommands.Implementation's register posts the failure to the exception logger, which writes it to the log); the
    /// run goes on as its routing view model runs it once the points are picked, in a lifetime of its own: the variants
    /// found are previewed in the view's drawing by Eldeza.CadAutomaticTraceRouting.Commands's selection view model (one preview entity, drawing the selected
    /// variant, erased when the selection ends), the variant chosen is inserted, and the joint elements selection profile
    /// the run was left with is the one the next run's view model starts with.
    /// </summary>
    [Fact]
    public async Task The_variants_are_previewed_in_the_view_the_chosen_one_is_inserted_and_the_profile_left_is_restored_for_the_next_routing()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (repository, client, model) = await ClosingTraceSegmentTests.Seed(project);
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(model.Host, out IProduct? host, ObjectAccessStrategy.Available));
            // The route's joints are drawn from their products' nested instances, each placed by its space model: the
            // duct's graphic gets one.
            access.GetProducts().Single(product => product.GetPredefinedFacades<IParametricGraphic>().Any()).AddFamilyOrThrow<ISpaceGraphicModel>();
            // The preview draws the straights with the points' profile: 0.3 m round.
            foreach (var product in access.GetProducts())
            {
                if (product.TryGetPredefinedFamily<ISpaceConnectionPoint>(out var point))
                {
                    point.EditableFacade().SetProperty(p => p.Width, Length.CreateOrThrow(Meter.FromMeter(0.3)))
                        .SetProperty(p => p.Height, Length.CreateOrThrow(Meter.FromMeter(0.3)));
                }
            }

            Assert.True(host.TryAddPredefinedFamily<IProductName>(out var name));
            name.EditableFacade().SetProperty(n => n.Name, "Supply");
            var view = (IProductView)host.ModelViews.Single();
            view.AddPredefinedFamilyOrThrow<IDwgViewParameters>().EditableFacade().SetProperty(p => p.DwgFileName, "View1.dwg");
            view.AddPredefinedFamilyOrThrow<ISpaceDwgViewParameters>();
            view.AddPredefinedFamilyOrThrow<IViewPath>().EditableFacade().SetProperty(p => p.ViewName, "View1");
        }, TransactionDescription.AddingProduct));
        Assert.True((await client.ExecuteCommandAsync(new CreateVentilationJointElementsSelectionProfileCommand("Round ducts"))
            .WaitAsync(TimeSpan.FromSeconds(30))).TryGetOutput(out var profileId));
        var connections = new AutomaticTraceRouteTerminalConnections(await Segment(client, model, At(0, 0), At(3, 0)), await Segment(client, model, At(6, 6), At(6, 3)));
        var parameters = CadProjectDemoInsertCommandTests.OpenView(application, project, model.View);
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_AUTOROUTETRACE", parameters.Document);
        Assert.True(SpinWait.SpinUntil(() => application.LoggedErrors().Any(error => error.Contains("PresentationFramework") && error.Contains("AutomaticallyRouteTrace")),
            TimeSpan.FromSeconds(20)), string.Join("\n", application.LoggedErrors()));
        var info = await new Factory<IConcurrentRouteTraceInfoCreator>().Create(project).CreateAsync(HostId(repository, model), model.View);
        AutomaticTraceRoute chosen;
        using (var run = project.CreateLifetime())
        {
            var viewModel = new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutingViewModel>().Create(run, info);
            var checkedProducts = viewModel.AvailableTraceRoutingProductsViewModel.GetCheckedProductIds();
            var routes = await new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutesProvider>().Create(run, info).ProvideRoutesAsync(connections,
                new AutomaticTraceRoutesParameters(15, null), RoutedProductFilter.AnyProductAllowed.AddExplicitlyAllowedProductsFiltering(checkedProducts),
                checkedProducts, CancellationToken.None);
            chosen = PreviewAndChooseLast(application, run, routes, info, parameters);
            var inserted = await client.ExecuteCommandAsync(new InsertAutomaticTraceRouteCommand(chosen, NoSystem, parameters.ViewId, parameters.ProductId))
                .WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(inserted.TryGetFallibleCommandOutput(out var errors, out _), string.Join("; ", errors));
            viewModel.JointElementsSelectionProfilesViewModel.SetSelectedProfileOrDefault(profileId);
        }

        using (var next = project.CreateLifetime())
        {
            var viewModel = new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutingViewModel>().Create(next, info);
            Assert.Equal(profileId, viewModel.JointElementsSelectionProfilesViewModel.SelectedProfile.Id);
        }

        // One fitting for each of the chosen route's joint elements, the straights as duct segments.
        var products = NestedProducts(repository, model);
        Assert.True(products.Count(product => product == model.Duct) > 2);
        Assert.Equal(chosen.Elements.AsReadOnly().Count(element => element.IsJointElement()), products.Count(product => product == model.Elbow));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A duct segment inserted as Eldeza.CadManualTraceRouting.Commands's command inserts it; the connection at its end, where a route can start or end.
    /// </summary>
    internal static async Task<ConnectionForJointElement> Segment(IConcurrentRepositoryCommandsClient client, ClosingTraceSegmentTests.Model model, Position3D from, Position3D to)
    {
        var result = await client.ExecuteCommandAsync(new InsertNextTraceSegmentCommand(model.Host, model.View,
                JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet<ModelId>.Empty), null, model.Duct,
                new TraceAxisPlacement(from, to, TraceAxisKind.MiddleCenter, null), NoSystem))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out var output), string.Join("; ", errors));
        return Assert.IsType<ConnectionForJointElement>(output.InsertedTraceConnection.ConnectionForJointElement);
    }

    internal static ProductId HostId(IConcurrentRepository repository, ClosingTraceSegmentTests.Model model)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model.Host, out var host));
        return host.Id;
    }

    internal static ModelId[] NestedProducts(IConcurrentRepository repository, ClosingTraceSegmentTests.Model model)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model.Host, out var host));
        return ((IReadOnlyProductInstanceComposition)host).NestedInstances.Select(instance => instance.Product.Id.ModelId).ToArray();
    }

    /// <summary>
    /// The selection's run while its window is open, with the environment the command hands on (it holds the address of
    /// the host's environment, so it is used in one frame): the first variant previewed, the last one chosen and
    /// previewed, the preview erased when the selection's lifetime ends. The chosen route.
    /// </summary>
    private static AutomaticTraceRoute PreviewAndChooseLast(StartedApplication application, ILifetime run, ConstantList<AutomaticTraceRoute> routes,
        RouteTraceInfo info, ProjectDocumentCommandParameters parameters)
    {
        using var environment = new CadCommandEnvironmentProvider(
            new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment()));
        AutomaticTraceRoute chosen;
        using (var selection = run.CreateLifetime())
        {
            var variants = new Factory<ConstantList<AutomaticTraceRoute>, RouteTraceInfo, CadCommandEnvironmentProvider, ProjectDocumentCommandParameters,
                IConcurrentSelectAutomaticTraceVariantViewModel>().Create(selection, routes, info, environment, parameters);
            Assert.NotEmpty(PreviewPrimitives(environment, parameters)!);
            variants.SelectedTraceVariant = variants.TraceVariants[variants.TraceVariants.Count - 1];
            variants.IsSelectionCanceled = false;
            Assert.NotEmpty(PreviewPrimitives(environment, parameters)!);
            chosen = variants.SelectedTraceVariant.TraceRoute;
        }

        Assert.Null(PreviewPrimitives(environment, parameters));
        return chosen;
    }

    /// <summary>
    /// What the preview entity in the drawing's model space draws; null when the drawing holds none.
    /// </summary>
    private static List<(string Kind, CadPoint3D[] Points, Prisarix.CadInterop.Objects.Primitives.Color Color)>? PreviewPrimitives(
        CadCommandEnvironmentProvider environment, ProjectDocumentCommandParameters parameters)
    {
        var open = environment.CadEnvironment.OpenCadObjectService;
        using var blockTable = open.OpenBlockTableOrThrow(parameters.Document.Database);
        using var modelSpace = open.OpenModelSpaceOrThrow(blockTable.Object);
        foreach (var id in modelSpace.Object.NewIterator().ToArray())
        {
            if (open.TryOpen(id, OpenMode.ForRead, out AutomaticTracePreviewEntity? entity))
            {
                using (entity.ToCookie())
                {
                    var draw = new RecordingWorldDraw();
                    entity.WorldDraw(draw);
                    return draw.Primitives;
                }
            }
        }

        return null;
    }

    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));
}
