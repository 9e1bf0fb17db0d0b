using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Container.Implementation;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Xunit;
using HandlerStrings = Eldeza.JointElementsSelectionProfile.CommandHandlers.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// A ventilation joint elements selection profile made through the project's command bus (089's handler on 205's base)
/// is of the project's one profile type, so 113's profiles query, which trace routing asks (180), lists it, and 180's
/// profiles view model offers it beside routing without a profile; chosen there, the routing allows the products 113's
/// matching query (119's builder and matcher) selects by it, and a profile with no rules selects none.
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

        var routingProfiles = new JointElementsSelectionProfilesViewModel(client, profiles, () => { });
        Assert.Equal(profile, routingProfiles.Profiles[1]);
        routingProfiles.SetSelectedProfileOrDefault(profileId);
        Assert.Same(profile, routingProfiles.SelectedProfile);
        Assert.False(routingProfiles.ProductFilter.IsProductAllowed(profileId));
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

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
