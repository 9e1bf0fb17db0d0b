using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectExplorer's "edit joint elements selection profile" on a profile the bus created, as the project explorer reaches it: the
/// command is offered on joint elements selection profiles; its handler loads the profile's editing data and makes the
/// editor's view model in a lifetime of its own for Eldeza.JointElementsSelectionProfile.Visualization's window. The handler's body names that WPF window, which does not
/// load here, so the executor stops before the handler's first step; its steps are followed on the handler's own factory.
/// </summary>
public sealed class JointElementsSelectionProfileEditorOpeningTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_edit_command_is_offered_on_a_profile_and_its_handler_makes_the_view_model_the_window_binds()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        Assert.True((await client.ExecuteCommandAsync(new CreateVentilationJointElementsSelectionProfileCommand("Round ducts"))
            .WaitAsync(TimeSpan.FromSeconds(30))).TryGetOutput(out var profileId));
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        ProductItem Item(CategoryName category) => new("Round ducts", profileId, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer());

        var command = ExplorerContextMenuCommandsTests.Commands(project).Single(c => c.Id == "EditJointElementsSelectionProfileCommand");
        Assert.Equal([true, false], new[] { BuiltInCategories.JointElementsSelectionProfiles, BuiltInCategories.Components }
            .Select(category => command.CanExecute([Item(category)])));
        var executor = command.GetType().GetProperty("Executor", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(command)!;
        var stop = await Record.ExceptionAsync(() => (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Single(m => m.Name == "ExecuteAsync").Invoke(executor, [Item(BuiltInCategories.JointElementsSelectionProfiles)])!);
        Assert.Contains("PresentationFramework", Assert.IsType<FileNotFoundException>(stop).Message);

        await using var editorLifetime = project.CreateAsyncLifetime();
        var editor = new Factory<IFactory<JointElementsSelectionProfileEditingData, IConcurrentEditJointElementsSelectionProfileViewModel>>().Create(project)
            .Create(editorLifetime, await JointElementsSelectionProfileEditorTests.EditingData(client, profileId));

        // What the window binds: the tree's root, selected, described by the property grid; no rules listed; no issues.
        var root = Assert.Single(editor.ElementsTemplate);
        Assert.Same(root, editor.SelectedTreeItem);
        Assert.NotNull(editor.PropertyGridViewModel.ObjectDescription);
        Assert.Empty(editor.SelectionRulesViewModel.CurrentSelectionRules);
        Assert.True(editor.ProfileIssues.IsEmpty);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
