using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CollaborationClient;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.ProjectExport;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProjectExplorer;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ServerUtils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectExplorer's "export to project" entry of the explorer's context menu: offered on a product outside the documentation sets,
/// its dialog's view models (made by the factories the executor takes) naming the new project after the product in the
/// user's folder, and the commands the executor sends once the dialog is confirmed (Eldeza.Editor.Basic.Reactors's new external repository and
/// export handlers) leaving a project repository there that holds the product, or, when the export fails, its files
/// deleted; and the new-project dialog's view models on the same location settings.
/// </summary>
public sealed class ExportProductToProjectTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_exported_to_a_new_project_location_is_held_by_the_project_made_there()
    {
        var exportFolder = Directory.CreateDirectory(Path.Combine(_dataFolder, "exports")).FullName;
        using var application = new StartedApplication(_dataFolder);
        await using var source = await application.OpenProject(Path.Combine(_dataFolder, "source"));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(source);
        var repository = new Factory<IConcurrentRepository>().Create(source);
        client.SendCommand(new CreateTableViewProfileCommand("Ducts"));
        ProductId productId = default;
        await Poll.Whether(() => TryGetProductId(repository, "Ducts", out productId));

        var item = new ProductItem("Ducts", productId, new Factory<IProductItemClickHandler>().Create(source),
            new(ConstantList.Create(BuiltInCategories.Template)), new RepositoryItemComparer());
        var commands = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(source);
        Assert.True(commands.Single(c => c.Id == "ExportComponentContextMenuCommand").CanExecute([item]));
        Assert.False(commands.Single(c => c.Id == "ExportDocumentationSetContextMenuCommand").CanExecute([item]));

        // The executor shows its WPF window (which cannot load here) on these view models; the dialog is answered
        // through them as the folder picker of the window does.
        using (var dialogLifetime = source.CreateLifetime())
        {
            var location = new Factory<IFactory<ProjectNameProvider, string, IProjectLocationSettingsViewModel>>().Create(source)
                .Create(dialogLifetime, new ProjectNameProvider(item.Name.Text), null!);
            var dialog = new Factory<IFactory<IProjectLocationSettingsViewModel, IExportProductViewModel>>().Create(source)
                .Create(dialogLifetime, location);
            dialog.ProjectLocationSettingsViewModel.Path = exportFolder;
            Assert.Equal(("Ducts", true), (location.Name, dialog.AllSettingsCorrect));

            // The executor's steps after the confirmed dialog: the repository at "<folder>\<name>\<name>.repository",
            // then the export into it.
            var projectLocation = new ProjectLocation(Path.Combine(exportFolder, location.Name), location.Name + ".repository");
            var created = await client.ExecuteCommandAsync(new CreateNewExternalRepositoryCommand(dialogLifetime, projectLocation.FullPath));
            Assert.True(created.TryGetOutput(out var createdOutput));
            Assert.True(createdOutput.TryGetData(out var descriptor, out _));
            var exported = await client.ExecuteCommandAsync(new ExportProductRepositoryCommand(descriptor, productId));
            Assert.True(exported.TryGetOutput(out var exportedOutput) && exportedOutput.IsSuccessWithoutErrors());

            // A second export of the product to the same folder is offered the next free name.
            var next = new Factory<IFactory<ProjectNameProvider, string, IProjectLocationSettingsViewModel>>().Create(source)
                .Create(dialogLifetime, new ProjectNameProvider("Ducts"), null!);
            next.Path = exportFolder;
            Assert.Equal("Ducts (1)", next.Name);
        }

        // The project the export made, read back as the program reads a project's repository from outside it (a
        // project holding a named product does not reopen: Eldeza.ModelsRepository.DataCache.Implementation's unique id violations controller finds no product name entry).
        using (var readLifetime = source.CreateLifetime())
        {
            var path = Path.Combine(exportFolder, "Ducts", "Ducts.repository");
            var opened = await client.ExecuteCommandAsync(new OpenExistingExternalRepositoryForReadCommand(readLifetime, path));
            Assert.True(opened.TryGetOutput(out var openedOutput));
            Assert.True(openedOutput.TryGetData(out var descriptor, out _));
            Assert.True(new Factory<IConcurrentExternalRepositoryStorage>().Create(source).TryGetReadAccessRepository(descriptor, out var exported));
            using var read = exported.ReadConnection();
            Assert.Contains("Ducts", read.GetProducts().Select(p => p.GetProductName()));
        }
    }

    [Fact]
    public async Task An_export_of_a_product_the_project_does_not_hold_fails_and_the_new_repositorys_files_are_deleted()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var source = await application.OpenProject(Path.Combine(_dataFolder, "source"));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(source);
        var location = new ProjectLocation(Path.Combine(_dataFolder, "exports", "Lost"), "Lost.repository");
        using (var dialogLifetime = source.CreateLifetime())
        {
            var created = await client.ExecuteCommandAsync(new CreateNewExternalRepositoryCommand(dialogLifetime, location.FullPath));
            Assert.True(created.TryGetOutput(out var createdOutput));
            Assert.True(createdOutput.TryGetData(out var descriptor, out _));
            var exported = await client.ExecuteCommandAsync(new ExportProductRepositoryCommand(descriptor, default));
            Assert.True(exported.TryGetOutput(out var exportedOutput));
            Assert.False(exportedOutput.TryGetData(out _, out var errors));
            Assert.Equal([Eldeza.RepositoryCommands.Base.Resources.Strings.CannotAccessProduct], errors);
        }

        var deleted = await client.ExecuteCommandAsync(new DeleteRepositoryFromFileSystemCommand(location, "Lost"));
        Assert.True(deleted.TryGetOutput(out var deletedOutput) && deletedOutput.IsSuccessWithoutErrors());
        Assert.False(Directory.Exists(location.Directory));
    }

    [Fact]
    public void The_new_project_dialog_names_a_project_in_the_chosen_folder_and_a_collaboration_server_needs_an_address()
    {
        var folder = Directory.CreateDirectory(Path.Combine(_dataFolder, "projects")).FullName;
        using var application = new StartedApplication(_dataFolder);
        var dialog = new Factory<ICreateNewProjectViewModel>().Create(application.Lifetime);

        dialog.ProjectLocationSettingsViewModel.Path = folder;
        Assert.Equal((Strings.NewProjectName.Trim(), true), (dialog.ProjectLocationSettingsViewModel.Name, dialog.AllSettingsCorrect));
        dialog.UseCollaborationServer = true;
        Assert.Equal((Strings.ServerUrlIsNotDefined, false), (dialog.CollaborationServerSettingsViewModel.ServerErrorText, dialog.AllSettingsCorrect));
        dialog.UseCollaborationServer = false;
        Assert.True(dialog.AllSettingsCorrect);
    }

    [Fact]
    public void A_late_project_list_from_the_previous_server_address_does_not_replace_the_list_of_the_new_one()
    {
        var previousProjects = new TaskCompletionSource<IReadOnlyList<string>>();
        var settings = new CollaborationServerSettingsViewModel(new ListingServer(previousProjects.Task), () => "Project");

        settings.ServerUrl = "http://previous";
        settings.ServerUrl = "http://current";
        previousProjects.SetResult(["Old"]);

        Assert.Equal(["New"], settings.RemoteServerProjects);
    }

    private static bool TryGetProductId(IConcurrentRepository repository, string name, out ProductId productId)
    {
        using var read = repository.ReadConnection();
        var product = read.GetProducts().FirstOrDefault(p => p.GetProductName() == name);
        productId = product?.Id ?? default;
        return product is not null;
    }

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);

    private sealed class ListingServer(Task<IReadOnlyList<string>> previousProjects) : ICollaborationProjectClient
    {
        public Task CreateProjectAsync(string serverUrl, string projectName, CancellationToken cancellationToken) => Task.CompletedTask;

        public Task<IReadOnlyList<string>> GetProjectsAsync(string serverUrl, CancellationToken cancellationToken) =>
            serverUrl == "http://previous" ? previousProjects : Task.FromResult<IReadOnlyList<string>>(["New"]);
    }
}
