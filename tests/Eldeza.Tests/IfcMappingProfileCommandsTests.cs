/*
 * Runs tests against an application started in a temporary data folder, where each test opens a
 * project lifetime and resolves its services from it. The first test drives the command bus client
 * through create, read, update and read again, and each wait is capped at 30 seconds. It then
 * compares the data read back with the data it sent. The second test picks the context-menu
 * command with one id and asks whether it can run on a single product item of each of two
 * categories. Dispose removes the folder afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The IFC mapping profile's create and edit jobs (Eldeza.Editor.Basic.Reactors's create handler, Eldeza.IfcMapping.CommandHandlers's read and update handlers, Eldeza.ProjectExplorer's edit
/// command) in a project lifetime of the started application.
/// </summary>
public sealed class IfcMappingProfileCommandsTests : IDisposable
{
    /// <summary>
    /// Each test gets its own folder, because xUnit builds one instance of the class per test. The
    /// "N" format writes the GUID as 32 hex digits without dashes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_created_profile_is_read_saved_and_read_back_through_the_command_bus()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // The assertion fails if the create command gave no output. On success, id is the new
        // profile's product id, which every later step uses.
        Assert.True((await client.ExecuteCommandAsync(new CreateIfcMappingProfileCommand("Profile 1")).WaitAsync(TimeSpan.FromSeconds(30))).TryGetOutput(out var id));
        var read = await Read(client, id);
        Assert.Equal("Profile 1", read.ProductName);

        // The update carries the profiles and issues just read, so only the product name differs
        // from what is stored. Its result is not checked; the following read is what shows the
        // change.
        await client.ExecuteCommandAsync(new UpdateIfcMappingProfileCommand(id, new IfcMappingData(id, "Profile 2", read.Profiles, read.Issues))).WaitAsync(TimeSpan.FromSeconds(30));

        var saved = await Read(client, id);
        // The comparison uses IfcMappingData's Equals, so the saved id, name, profiles and issues
        // must all match what was sent.
        Assert.Equal(new IfcMappingData(id, "Profile 2", read.Profiles, read.Issues), saved);
    }

    [Fact]
    public async Task The_edit_command_is_offered_for_IFC_mapping_profiles_only()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await OpenProject(application);
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        // Single requires exactly one of the project's context-menu commands for tree items to
        // have this id, and throws otherwise.
        var edit = new Factory<System.Collections.Generic.IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project)
            .Single(c => c.Id == "EditIfcMappingProfileCommand");
        // Asks the edit command about a one-element selection: a product item with an empty
        // product id whose category list holds only the given category.
        bool Offered(CategoryName category) =>
            edit.CanExecute([new ProductItem("Profile", ProductId.Empty, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer())]);

        // Expects true for the IFC mapping profile category and false for components, in that
        // order.
        Assert.Equal([true, false], new[] { BuiltInCategories.IfcMappingProfiles, BuiltInCategories.Components }.Select(Offered));
    }

    private static async Task<IfcMappingData> Read(IConcurrentRepositoryCommandsClient client, ProductId id)
    {
        // WaitAsync throws TimeoutException if the command takes longer than 30 seconds.
        var result = await client.ExecuteCommandAsync(new GetIfcMappingProfileWithFamilyFacadeDatasCommand(id)).WaitAsync(TimeSpan.FromSeconds(30));
        // A fallible output holds either errors or data. On failure, the errors joined with "; "
        // become the assertion message.
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out var output), string.Join("; ", errors));
        return output.IfcMapping;
    }

    /// <summary>
    /// The folder is created first. Then a new lifetime tagged as a project lifetime is made, with
    /// the configuration and its project location registered as instances; the caller disposes it.
    /// </summary>
    private async Task<IAsyncNestedLifetime> OpenProject(StartedApplication application)
    {
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        return await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
    }

    public void Dispose()
    {
        // A test can fail before OpenProject creates the folder, so the folder is deleted only if
        // it exists.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
