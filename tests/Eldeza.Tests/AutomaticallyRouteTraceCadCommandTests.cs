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
using Eldeza.ModelsRepository.Products;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using CommandStrings = Eldeza.CadAutomaticTraceRouting.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 166's automatic trace routing command, on the host's command table through 107's mapper, and the route it inserts
/// between two connection points: the route trace information 180 gathers for the view, the trace parameters of the two
/// traces (166), the routes 191 finds on the products the routing view model's tree holds checked, and the chosen route
/// inserted by 195's handler. Its settings window and its variant selection window are WPF and are not run here.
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
        // construction are those the segments were inserted with: 195's trace settings handler answers only for a trace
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

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A duct segment inserted as 196's command inserts it; the connection at its end, where a route can start or end.
    /// </summary>
    private static async Task<ConnectionForJointElement> Segment(IConcurrentRepositoryCommandsClient client, ClosingTraceSegmentTests.Model model, Position3D from, Position3D to)
    {
        var result = await client.ExecuteCommandAsync(new InsertNextTraceSegmentCommand(model.Host, model.View,
                JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet<ModelId>.Empty), null, model.Duct,
                new TraceAxisPlacement(from, to, TraceAxisKind.MiddleCenter, null), NoSystem))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out var output), string.Join("; ", errors));
        return Assert.IsType<ConnectionForJointElement>(output.InsertedTraceConnection.ConnectionForJointElement);
    }

    private static ProductId HostId(IConcurrentRepository repository, ClosingTraceSegmentTests.Model model)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model.Host, out var host));
        return host.Id;
    }

    private static ModelId[] NestedProducts(IConcurrentRepository repository, ClosingTraceSegmentTests.Model model)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(model.Host, out var host));
        return ((IReadOnlyProductInstanceComposition)host).NestedInstances.Select(instance => instance.Product.Id.ModelId).ToArray();
    }

    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));
}
