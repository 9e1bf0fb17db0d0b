using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.VentilationData;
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
/// A ventilation joint elements selection profile made through the project's command bus (089's handler on 205's base)
/// is of the project's one profile type, so 113's profiles query, which trace routing asks (180), lists it, and 180's
/// profiles view model offers it beside routing without a profile; chosen there, the routing allows the products 113's
/// matching query (119's builder and matcher) selects by it: a ventilation joint element (092's equipment facades are
/// 008's IEquipment) that the editing data lists by its equipment type and a rule of the profile names.
/// </summary>
public sealed class JointElementsSelectionProfileRoutingTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The project's other products (systems, templates) are no profiles and stay off the list.
    /// </summary>
    [Fact]
    public async Task A_profile_made_through_the_bus_is_the_one_trace_routing_is_offered()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var created = await client.ExecuteCommandAsync(new CreateVentilationJointElementsSelectionProfileCommand("Round ducts"))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(created.TryGetOutput(out var profileId));

        var answer = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfilesCommand()).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(answer.TryGetOutput(out var output));
        Assert.True(output.TryGetData(out var profiles, out _));
        var profile = Assert.Single(profiles.Profiles.AsReadOnly());
        Assert.Equal((profileId, "Round ducts"), (profile.Id, profile.Name));

        var ductId = NewDuct(project, "Series A");
        var editing = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfileEditingDataCommand(profileId)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(editing.TryGetFallibleCommandOutput(out _, out var data));
        var (ductType, listed) = data!.ProductsCatalog.ProductsByEquipmentType.Single(pair => !pair.Value.IsEmpty);
        var listedDuct = Assert.Single(listed.AsReadOnly());
        Assert.Equal((ductId, "Series A"), (listedDuct.ProductId, listedDuct.Series));
        var matchers = data.SimplifiedProfile.OrderedMatchers.ToConstantList(matcher => matcher.ElementType != ductType ? matcher
            : new JointElementMatcherSimplifiedForEditor(ductType, null, ConstantList.Create(new JointElementSelectionRuleSimplifiedForEditor(null, ductId, default, default, default, default))));
        var updated = await client.ExecuteCommandAsync(new UpdateJointElementsSelectionProfileCommand(new JointElementsSelectionProfileSimplifiedForEditor(
            profileId, "Round ducts", data.SimplifiedProfile.Catalog, matchers))).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(updated.TryGetFallibleCommandOutput(out _, out _));

        var routingProfiles = new JointElementsSelectionProfilesViewModel(client, profiles, () => { });
        Assert.Equal(profile, routingProfiles.Profiles[1]);
        routingProfiles.SetSelectedProfileOrDefault(profileId);
        Assert.Same(profile, routingProfiles.SelectedProfile);
        Assert.False(routingProfiles.ProductFilter.IsProductAllowed(profileId));
        Assert.True(routingProfiles.ProductFilter.IsProductAllowed(ductId));
    }

    /// <summary>
    /// 113's matching products query answers only for a product that is a profile: another template product is refused.
    /// </summary>
    [Fact]
    public async Task The_matching_products_of_a_product_that_is_no_profile_are_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        Assert.True((await client.ExecuteCommandAsync(new CreateIfcMappingProfileCommand("Mapping")).WaitAsync(TimeSpan.FromSeconds(30)))
            .TryGetOutput(out var mappingId));

        var answer = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfileMatchingProductsCommand(mappingId))
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.False(answer.TryGetFallibleCommandOutput(out var errors, out _));
        Assert.Equal([HandlerStrings.ProductIsNotSelectionProfile], errors);
    }

    /// <summary>
    /// A ventilation duct product (a linear joint element) of the given series (its product information, 119's series field).
    /// </summary>
    private static ProductId NewDuct(ILifetime project, string series)
    {
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(project);
        var text = new Factory<IConcurrentTypeDefinitionSchema>().Create(project).GetTypeDefinition(typeof(string)).TypeDefinitionId;
        var seriesId = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project).FromCustomFacade<IProductInformation, string?>(info => info.Series);
        ProductId ductId = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var information = access.NewCustomFamilyDescription("Product information");
            information.FacadeId = schema.GetCustomFamilyDescriptionId<IProductInformation>();
            information.AddPropertyDescription(seriesId, text, "Series");
            var duct = access.NewNamedProduct("Duct", null);
            duct.AddFamilyOrThrow<ILinearVentilationEquipment>().EditableFacade()
                .SetProperty(e => e.EquivalentDiameter, Length.CreateOrThrow(Meter.FromMeter(0.2)))
                .SetProperty(e => e.Length, Distance.CreateOrThrow(Meter.FromMeter(1)));
            Assert.True(duct.TryAddFamily(information.AsReadOnly(), out var family));
            family.GetProperty(seriesId).SetUntypedValue(series);
            ductId = duct.Id;
        }, TransactionDescription.AddingProduct));
        return ductId;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
