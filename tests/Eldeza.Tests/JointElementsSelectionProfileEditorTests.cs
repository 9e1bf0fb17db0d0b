/*
 * Runs the profile editor end to end in a started application. A profile is created over the
 * repository commands client, and the editor view model is built on its editing data inside a
 * lifetime nested in the project. The root tree item's catalog is changed and saved, and the test
 * polls the editing data until the new catalog shows. It then checks the name and catalog and asks
 * the matching products query for the profile. EditingData is the shared fetch that fails the test
 * with the joined errors when the query fails. Each test gets its own data folder, which Dispose
 * deletes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The joint elements selection profile editor (Eldeza.JointElementsSelectionProfile.Visualization.Implementation's view models, as Eldeza.ProjectExplorer's edit handler opens them on Eldeza.JointElementsSelectionProfile.CommandHandlers's editing
/// data): the profile's catalog changed in the tree is saved by Eldeza.JointElementsSelectionProfile.CommandHandlers's update handler (Eldeza.JointElementsSelectionProfile's edits applier and updater),
/// read back by the editing data, and the routing's matching query answers for the profile.
/// </summary>
public sealed class JointElementsSelectionProfileEditorTests : IDisposable
{
    /// <summary>
    /// A new random temp folder for each instance; xUnit makes one instance per test, so tests
    /// never share application data.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_profile_edited_in_the_editor_is_saved_and_the_routing_is_answered_by_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        Assert.True((await client.ExecuteCommandAsync(new CreateVentilationJointElementsSelectionProfileCommand("Round ducts"))
            .WaitAsync(TimeSpan.FromSeconds(30))).TryGetOutput(out var profileId));
        // The editor has its own nested lifetime, which ends at the block's close, before the
        // saved profile is read back.
        await using (var editorLifetime = project.CreateAsyncLifetime())
        {
            var editor = new Factory<JointElementsSelectionProfileEditingData, IConcurrentEditJointElementsSelectionProfileViewModel>()
                .Create(editorLifetime, await EditingData(client, profileId));
            var root = (JointElementsSelectionProfileRootTreeItem)editor.ElementsTemplate[0];
            Assert.Same(root, editor.SelectedTreeItem);
            root.Catalog = "Round ducts, series A";

            // Editing the catalog must leave the state changed and free of errors before saving is
            // tried.
            var state = editor.GetCurrentState();
            Assert.Equal((true, false), (state.IsChanged, state.HasError));
            Assert.True(state.TrySave());
        }

        // The save is not awaited, so the catalog is polled: at most 200 reads 50 ms apart, about
        // 10 seconds, before the assertions below decide.
        for (var i = 0; i < 200 && (await EditingData(client, profileId)).SimplifiedProfile.Catalog != "Round ducts, series A"; i++)
        {
            await Task.Delay(50);
        }

        var reopened = (await EditingData(client, profileId)).SimplifiedProfile;
        Assert.Equal(("Round ducts", "Round ducts, series A"), (reopened.Name, reopened.Catalog));
        var answer = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfileMatchingProductsCommand(profileId))
            .WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(answer.TryGetFallibleCommandOutput(out _, out _));
    }

    /// <summary>
    /// Each query waits at most 30 seconds. On a failed answer, the assertion message joins the
    /// errors with "; ", or is empty when errors is null.
    /// </summary>
    internal static async Task<JointElementsSelectionProfileEditingData> EditingData(IConcurrentRepositoryCommandsClient client, ProductId profileId)
    {
        var answer = await client.ExecuteCommandAsync(new GetJointElementsSelectionProfileEditingDataCommand(profileId)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(answer.TryGetFallibleCommandOutput(out var errors, out var data), string.Join("; ", errors ?? []));
        return data!;
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
