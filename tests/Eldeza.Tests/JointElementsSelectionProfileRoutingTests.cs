/*
 * Checks joint elements selection profiles against trace routing in a started application, with
 * each test opening a project in its own temp folder. Profiles are created and updated through the
 * repository commands client. Their editing data lists products by equipment type, and an update
 * that rewrites a matcher's rules to name one product makes the profile select that product. The
 * tests then read the profiles query, the routing profiles view model's product filter, or the
 * automatic routing view model's checked products, and route and insert with them. NewDuct and
 * SeriesAndSecondElbow each write products and their series property in one repository transaction
 * and return the ids the rules name.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.AutomaticTraceRouting;
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;
using Eldeza.CadTraceRouting.Common;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using HandlerStrings = Eldeza.JointElementsSelectionProfile.CommandHandlers.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// A ventilation joint elements selection profile made through the project's command bus (Eldeza.Ventilation.CommandHandlers's handler on Eldeza.Editor.Basic.Reactors's base)
/// is of the project's one profile type, so Eldeza.JointElementsSelectionProfile.CommandHandlers's profiles query, which trace routing asks (Eldeza.CadTraceRouting.Common), lists it, and Eldeza.CadTraceRouting.Common's
/// profiles view model offers it beside routing without a profile; chosen there, the routing allows the products Eldeza.JointElementsSelectionProfile.CommandHandlers's
/// matching query (Eldeza.JointElementsSelectionProfile's builder and matcher) selects by it: a ventilation joint element (Eldeza.ModelsRepository.VentilationData's equipment facades are
/// Eldeza.ModelsRepository.BasicData's IEquipment) that the editing data lists by its equipment type and a rule of the profile names; Eldeza.CadAutomaticTraceRouting.Commands's automatic
/// routing with it chosen lays its routes with those products only.
/// </summary>
public sealed class JointElementsSelectionProfileRoutingTests : IDisposable
{
    /// <summary>
    /// A new random temp folder per test instance, deleted in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The project's other products (systems, templates) are no profiles and stay off the list.
    /// </summary>
    [Fact]
    public async Task A_profile_made_through_the_bus_is_the_one_trace_routing_is_offered()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Every command sent below is awaited with a 30-second cap, so a stalled handler fails the
        // test instead of hanging it.
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var created = await client.ExecuteCommandAsync(new CreateVentilationJointElementsSelectionProfileCommand("Round ducts"))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.TryGetOutput(out var profileId));

        var answer = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfilesCommand()).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(answer.TryGetOutput(out var output));
        Assert.True(output.TryGetData(out var profiles, out _));
        // Assert.Single requires the created profile to be the only entry the profiles query
        // returns.
        var profile = Assert.Single(profiles.Profiles.AsReadOnly());
        Assert.Equal((profileId, "Round ducts"), (profile.Id, profile.Name));

        // The duct is added after the profile exists, so the editing data fetched next must list
        // it under its equipment type.
        var ductId = NewDuct(project, "Series A");
        var editing = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfileEditingDataCommand(profileId)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(editing.TryGetFallibleCommandOutput(out _, out var data));
        // Single over the non-empty entries expects exactly one equipment type to list products,
        // the new duct alone. That type is the key whose matcher gets rewritten.
        var (ductType, listed) = data!.ProductsCatalog.ProductsByEquipmentType.Single(pair => !pair.Value.IsEmpty);
        var listedDuct = Assert.Single(listed.AsReadOnly());
        Assert.Equal((ductId, "Series A"), (listedDuct.ProductId, listedDuct.Series));
        // Every matcher is kept as it is except the duct type's. That one is replaced by a matcher
        // with one rule naming the duct, with its four size limits left at their default values.
        var matchers = data.SimplifiedProfile.OrderedMatchers.ToConstantList(matcher => matcher.ElementType != ductType ? matcher
            : new JointElementMatcherSimplifiedForEditor(ductType, null, ConstantList.Create(new JointElementSelectionRuleSimplifiedForEditor(null, ductId, default, default, default, default))));
        // The update keeps the id, the name and the editing data's catalog, and replaces only the
        // matchers.
        var updated = await client.ExecuteCommandAsync(new UpdateJointElementsSelectionProfileCommand(new JointElementsSelectionProfileSimplifiedForEditor(
            profileId, "Round ducts", data.SimplifiedProfile.Catalog, matchers))).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(updated.TryGetFallibleCommandOutput(out _, out _));

        // Built on the profiles list read above, with a callback that does nothing. The profile is
        // expected at index 1, after the entry for routing without a profile.
        var routingProfiles = new JointElementsSelectionProfilesViewModel(client, profiles, () => { });
        Assert.Equal(profile, routingProfiles.Profiles[1]);
        routingProfiles.SetSelectedProfileOrDefault(profileId);
        Assert.Same(profile, routingProfiles.SelectedProfile);
        // With the profile selected, the filter refuses the profile's own id and allows the duct
        // its rule names.
        Assert.False(routingProfiles.ProductFilter.IsProductAllowed(profileId));
        Assert.True(routingProfiles.ProductFilter.IsProductAllowed(ductId));
    }

    /// <summary>
    /// Eldeza.JointElementsSelectionProfile.CommandHandlers's matching products query answers only for a product that is a profile: another template product is refused.
    /// </summary>
    [Fact]
    public async Task The_matching_products_of_a_product_that_is_no_profile_are_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // An IFC mapping profile is a product but not a selection profile.
        Assert.True((await client.ExecuteCommandAsync(new CreateIfcMappingProfileCommand("Mapping")).WaitAsync(TimeSpan.FromSeconds(30)))
            .TryGetOutput(out var mappingId));

        var answer = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfileMatchingProductsCommand(mappingId))
            .WaitAsync(TimeSpan.FromSeconds(30));

        // The query must fail with exactly one error, the handler's not-a-selection-profile text.
        Assert.False(answer.TryGetFallibleCommandOutput(out var errors, out _));
        Assert.Equal([HandlerStrings.ProductIsNotSelectionProfile], errors);
    }

    /// <summary>
    /// Eldeza.CadAutomaticTraceRouting.Commands's automatic routing with the profile chosen: its view model's products tree holds the products the profile's rules
    /// match (Eldeza.CadTraceRouting.Common's filter), so the routes Eldeza.AutomaticTraceRouting.Implementation finds on the checked products, and the fittings Eldeza.Editor.Pipe.Reactors's handler inserts, are of
    /// the elbow the profile's bend rule names (its series), never of the project's other elbow.
    /// </summary>
    [Fact]
    public async Task A_route_found_with_a_profile_chosen_takes_the_elbow_its_rule_names()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The seeded repository, client and model supply the duct, elbow, view and host ids used
        // below.
        var (repository, client, model) = await ClosingTraceSegmentTests.Seed(project);
        // Marks the seeded duct and elbow as series A and adds a second elbow of series B. Named
        // is that second elbow.
        var (duct, named) = SeriesAndSecondElbow(project, repository, model);
        Assert.True((await client.ExecuteCommandAsync(new CreateVentilationJointElementsSelectionProfileCommand("Series B"))
            .WaitAsync(TimeSpan.FromSeconds(30))).TryGetOutput(out var profileId));
        var editing = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfileEditingDataCommand(profileId)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(editing.TryGetFallibleCommandOutput(out _, out var data));
        // The duct's type takes a rule naming the duct, the bends' type one naming the series B elbow.
        var matchers = data!.SimplifiedProfile.OrderedMatchers.ToConstantList(matcher =>
            data.ProductsCatalog.ProductsByEquipmentType.TryGetValue(matcher.ElementType, out var listed)
            && listed.AsReadOnly().FirstOrDefault(product => product.ProductId == duct || product.ProductId == named) is { } master
                ? new JointElementMatcherSimplifiedForEditor(matcher.ElementType, null,
                    ConstantList.Create(new JointElementSelectionRuleSimplifiedForEditor(null, master.ProductId, default, default, default, default)))
                : matcher);
        Assert.True((await client.ExecuteCommandAsync(new UpdateJointElementsSelectionProfileCommand(new JointElementsSelectionProfileSimplifiedForEditor(
            profileId, "Series B", data.SimplifiedProfile.Catalog, matchers))).WaitAsync(TimeSpan.FromSeconds(30))).TryGetFallibleCommandOutput(out _, out _));
        // Terminal segments in meters, one from (0, 0) to (3, 0) along x and one from (6, 6) to
        // (6, 3) along y.
        var connections = new AutomaticTraceRouteTerminalConnections(await AutomaticallyRouteTraceCadCommandTests.Segment(client, model, At(0, 0), At(3, 0)),
            await AutomaticallyRouteTraceCadCommandTests.Segment(client, model, At(6, 6), At(6, 3)));
        // Route trace information for the seeded host in the model's view. Both the view model and
        // the routes provider below are built on it.
        var info = await new Factory<IConcurrentRouteTraceInfoCreator>().Create(project)
            .CreateAsync(AutomaticallyRouteTraceCadCommandTests.HostId(repository, model), model.View);

        // What the settings window's profile choice and the view model's search do.
        var viewModel = new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutingViewModel>().Create(project, info);
        // Choosing the profile sets which products are checked, so the ids read next are the ones
        // its rules allow.
        viewModel.JointElementsSelectionProfilesViewModel.SetSelectedProfileOrDefault(profileId);
        var checkedProducts = viewModel.AvailableTraceRoutingProductsViewModel.GetCheckedProductIds();
        // The checked ids go in twice: as explicitly allowed products on top of the
        // allow-everything filter, and as the product list itself.
        var routes = await new Factory<RouteTraceInfo, IConcurrentAutomaticTraceRoutesProvider>().Create(project, info).ProvideRoutesAsync(connections,
            new AutomaticTraceRoutesParameters(15, null), RoutedProductFilter.AnyProductAllowed.AddExplicitlyAllowedProductsFiltering(checkedProducts),
            checkedProducts, CancellationToken.None);
        Assert.False(routes.IsEmpty);
        // Collects the model ids of joint elements from every found route. The series B elbow must
        // be among them and the seeded elbow absent.
        var fittings = routes.AsReadOnly().SelectMany(route => route.Elements.AsReadOnly()).Where(element => element.IsJointElement())
            .Select(element => element.ProductId.ModelId).ToHashSet();
        Assert.Contains(named.ModelId, fittings);
        Assert.DoesNotContain(model.Elbow, fittings);
        // Only the first route is inserted, with empty system and construction ids, into the
        // model's view and host. The nested products read afterwards must again hold the series B
        // elbow and not the seeded one.
        var inserted = await client.ExecuteCommandAsync(new InsertAutomaticTraceRouteCommand(routes[0],
            new TraceSystemAndConstruction(ProductId.Empty, ProductInstanceId.Empty), model.View, model.Host)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(inserted.TryGetFallibleCommandOutput(out var errors, out _), string.Join("; ", errors));
        var products = AutomaticallyRouteTraceCadCommandTests.NestedProducts(repository, model);
        Assert.Contains(named.ModelId, products);
        Assert.DoesNotContain(model.Elbow, products);
    }

    /// <summary>
    /// A ventilation duct product (a linear joint element) of the given series (its product information, Eldeza.JointElementsSelectionProfile's series field).
    /// </summary>
    private static ProductId NewDuct(ILifetime project, string series)
    {
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        // Field id of the string series property on the product information facade. The family
        // description created in the transaction binds it under the caption "Series".
        var seriesId = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project).FromCustomFacade<IProductInformation, string?>(info => info.Series);
        // Assigned inside the transaction. If the transaction fails, the assertion stops the test
        // before this default is returned.
        ProductId ductId = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var information = access.NewCustomFamilyDescription("Product information");
            information.FacadeId = schema.GetCustomFamilyDescriptionId<IProductInformation>();
            information.AddPropertyDescription(seriesId, text, "Series");
            // The linear ventilation family, with a 0.2 m equivalent diameter and a 1 m length,
            // gives the duct its equipment type.
            var duct = access.NewNamedProduct("Duct", null);
            duct.AddFamilyOrThrow<ILinearVentilationEquipment>().EditableFacade()
                .SetProperty(e => e.EquivalentDiameter, Length.CreateOrThrow(Meter.FromMeter(0.2)))
                .SetProperty(e => e.Length, Distance.CreateOrThrow(Meter.FromMeter(1)));
            // Adds the product information family from the description built in this same
            // transaction, then writes the series as an untyped string value.
            Assert.True(duct.TryAddFamily(information.AsReadOnly(), out var family));
            family.GetProperty(seriesId).SetUntypedValue(series);
            ductId = duct.Id;
        }, TransactionDescription.AddingProduct));
        return ductId;
    }

    /// <summary>
    /// The seeded duct and elbow as ventilation equipment of series A (Eldeza.JointElementsSelectionProfile's series field), and a second elbow of the same
    /// legs, of series B. The duct's and the second elbow's ids.
    /// </summary>
    private static (ProductId Duct, ProductId Named) SeriesAndSecondElbow(ILifetime project, IConcurrentRepository repository, ClosingTraceSegmentTests.Model model)
    {
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        var seriesId = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project).FromCustomFacade<IProductInformation, string?>(info => info.Series);
        (ProductId, ProductId) ids = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var information = access.NewCustomFamilyDescription("Product information");
            information.FacadeId = schema.GetCustomFamilyDescriptionId<IProductInformation>();
            information.AddPropertyDescription(seriesId, text, "Series");
            // Adds the product information family to a product, writes the given series and
            // returns the product's id. It depends on the description created just above in the
            // same transaction.
            ProductId Series(IProduct product, string series)
            {
                Assert.True(product.TryAddFamily(information.AsReadOnly(), out var family));
                family.GetProperty(seriesId).SetUntypedValue(series);
                return product.Id;
            }

            // The seeded duct and elbow are fetched with the Available access strategy and given
            // the ventilation families that set their equipment types.
            Assert.True(access.TryGetProduct(model.Duct, out IProduct? duct, ObjectAccessStrategy.Available));
            duct.AddFamilyOrThrow<ILinearVentilationEquipment>();
            Assert.True(access.TryGetProduct(model.Elbow, out IProduct? elbow, ObjectAccessStrategy.Available));
            elbow.AddFamilyOrThrow<IDuctBendVentilationEquipment>();
            Series(elbow, "A");
            var second = access.NewNamedProduct("Elbow B", null);
            second.AddFamilyOrThrow<ISpaceGraphicModel>();
            second.AddFamilyOrThrow<IDuctBendVentilationEquipment>();
            // Two connection points for the new elbow. One is at the origin with its x axis along
            // y and its z axis along negative x. The other is at (0.3, 0.3) with x along x and z
            // along y. Each transformation takes z cross x as its y axis.
            foreach (var (at, x, z) in new[] { (At(0, 0), Vector3.YAxis, -Vector3.XAxis), (At(0.3, 0.3), Vector3.XAxis, Vector3.YAxis) })
            {
                var point = access.NewProduct();
                point.AddFamilyOrThrow<ISpaceGraphicModel>();
                point.AddFamilyOrThrow<ISpaceConnectionPoint>();
                second.NewProductInstance(point).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(at, x, z.CrossProduct(x), z));
            }

            // The duct's series is written here, after the second elbow's points. The pair
            // returned is (duct, second elbow), while the seeded elbow's own id is not returned.
            ids = (Series(duct, "A"), Series(second, "B"));
        }, TransactionDescription.AddingProduct));
        return ids;
    }

    /// <summary>
    /// A point in the z = 0 plane, with coordinates in meters.
    /// </summary>
    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    public void Dispose()
    {
        // The folder exists only if the application wrote to it, so the deletion is guarded.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
