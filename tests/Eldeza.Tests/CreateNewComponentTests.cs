using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ContextMenu;
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Application;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's "create new component" entry of the project explorer: offered on the Components node, it sends its CAD command
/// (on the host's command table) to the host's command line, and the command, given the product name dialog's answer,
/// sends Eldeza.Editor.Basic.Events's product creation command, which Eldeza.Editor.Basic.Reactors's handler applies to the open project's model; and its "from
/// template" command's list of the program's template components, whose picked template Eldeza.Editor.Basic.Reactors's handler copies in.
/// </summary>
public sealed class CreateNewComponentTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_component_created_from_the_explorer_s_menu_is_in_the_project_s_model_under_the_name_typed_in_the_dialog()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var document = application.Host.DocManager.Open("Drawing1.dwg");
        var commands = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project);
        var create = commands.Single(c => c.Id == "AddNewProductCommand");
        var fromTemplate = commands.Single(c => c.Id == "AddNewProductFromTemplateCommand");
        var components = new ProjectExplorerHierarchyTreeItem(BuiltInCategories.Components, new RepositoryItemComparer());
        var templates = new ProjectExplorerHierarchyTreeItem(BuiltInCategories.Template, new RepositoryItemComparer());

        Assert.Equal([true, false, true, false], new[] { create.CanExecute([components]), create.CanExecute([templates]),
            fromTemplate.CanExecute([components]), fromTemplate.CanExecute([templates]) });
        // Eldeza.ContextMenu's command hands the executor a WPF owner window, a type that cannot load here: the test enters at the
        // registered executor's own step for one item; the host runs the action it was sent.
        var executor = create.GetType().GetProperty("Executor", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(create)!;
        await (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Single(m => m.Name == "ExecuteAsync").Invoke(executor, [components])!;
        application.Host.ContextExecutor.RunPending();
        var sent = application.Host.DocManager.SentStrings[^1].String;

        // The command line names the command Eldeza.CadCommands.Implementation's register put on the host's command table; the WPF window behind the
        // registered name dialog cannot open here, so the command is run as the project makes it, given the dialog's
        // answer: a cancel first, then a name.
        Assert.Equal("_ELDEZA_CREATE_NEW_COMPONENT\n", sent);
        Assert.Equal(2, application.Host.CadCommandManager.Commands.Count(c => c.Group == "ELDEZA_COMMON" &&
            c.Name is "ELDEZA_CREATE_NEW_COMPONENT" or "ELDEZA_CREATE_NEW_COMPONENT_FROM_TEMPLATE"));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        await application.RunCommand(async provider =>
        {
            await new CreateNewComponentCommand(client, new ExplorerAddNewItemsTests.AnsweringDialog(null)).InvokeAsync(provider, document);
            await new CreateNewComponentCommand(client, new ExplorerAddNewItemsTests.AnsweringDialog("Supply fan")).InvokeAsync(provider, document);
        });

        // The command only sends the creation command: the test reads the model until the command bus has applied it.
        var repository = new Factory<IConcurrentRepository>().Create(project);
        await Poll.Whether(() => Components(repository).Length != 0);

        Assert.Equal([("Supply fan", true)], Components(repository));
    }

    [Fact]
    public async Task A_template_picked_from_the_program_s_template_components_is_copied_into_the_project()
    {
        using var application = new StartedApplication(_dataFolder);
        var programOptions = Path.Combine(new Factory<IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder, "common", "ProgramOptions");
        Directory.CreateDirectory(programOptions);
        ModelId template = default;
        await using (var other = await application.OpenProject(Path.Combine(_dataFolder, "other")))
        {
            using var templates = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(other)
                .Create(other, Path.Combine(programOptions, "TemplateComponents.repository"));
            Assert.True(templates.TryExecuteTransaction(access => { template = access.NewNamedProduct("Supply unit", null).ProductId; },
                new TransactionInfo(TransactionDescription.Default, TransactionMode.Default)));
        }

        await using var project = await application.OpenProject(Path.Combine(_dataFolder, "project"));
        var clientRepository = new Factory<IConcurrentClientRepository>().Create(project);
        await Poll.Whether(() => clientRepository.GetTemplateProductsData().Products.Count != 0);

        // The template command's steps around its WPF window: the window's view model over the client repository's
        // template list, its preselected template, and the copy command sent with that template's id.
        var viewModel = new SelectTemplateProductViewModel(clientRepository.GetTemplateProductsData().Products);
        Assert.Equal(template, viewModel.SelectedTemplateProduct!.ProductId);
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateProductFromTemplateCommand(viewModel.SelectedTemplateProduct.ProductId)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out _));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.Equal("Supply unit", Assert.Single(read.GetProducts()).GetProductName());
    }

    /// <summary>
    /// The model's products: each one's name and whether it holds the space graphic model a component is drawn with.
    /// </summary>
    private static (string Name, bool SpaceGraphicModel)[] Components(IConcurrentRepository repository)
    {
        using var read = repository.ReadConnection();
        return read.GetProducts().Select(p => (p.GetProductName(), p.GetPredefinedFamilies<ISpaceGraphicModel>().Any())).ToArray();
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
