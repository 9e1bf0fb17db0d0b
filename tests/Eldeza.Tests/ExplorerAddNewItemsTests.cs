using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProjectExplorer.ClientLogic;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectExplorer's context menu entries of the explorer's Templates node that ask the product name dialog for a name and add a
/// template product (a view template, a table view profile, a joint elements selection profile): offered as the
/// program builds the menu, and their executors, given the name the dialog returns, sending the creation command
/// through the project's command bus, read back from the model.
/// </summary>
public sealed class ExplorerAddNewItemsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Adding_a_view_template_or_a_table_view_profile_is_offered_on_the_Templates_node_only()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var commands = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project)
            .Where(c => c.Id is "AddNewViewTemplateCommand" or "AddNewTableViewProfileCommand").ToArray();
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        bool Offered(IProjectExplorerTreeItem item) => commands.All(c => c.CanExecute([item]));

        Assert.Equal(2, commands.Length);
        Assert.Equal([true, false, false], new IProjectExplorerTreeItem[]
        {
            new ProjectExplorerHierarchyTreeItem(BuiltInCategories.Template, new RepositoryItemComparer()),
            new ProjectExplorerHierarchyTreeItem(BuiltInCategories.Components, new RepositoryItemComparer()),
            new ProductItem("Plans", default, clickHandler, new(Prisarix.Collections.WriteProtected.Constant.List.ConstantList.Create(BuiltInCategories.Template)), new RepositoryItemComparer()),
        }.Select(Offered));
    }

    [Fact]
    public async Task The_executors_add_a_product_named_by_the_dialog_and_a_cancelled_dialog_adds_none()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var templates = new ProjectExplorerHierarchyTreeItem(BuiltInCategories.Template, new RepositoryItemComparer());

        // The WPF window behind the registered dialog cannot open here: the executors are given the dialog's answer.
        await Execute(new AddNewViewTemplateCommandExecutor(client, new AnsweringDialog(null)), templates);
        await Execute(new AddNewViewTemplateCommandExecutor(client, new AnsweringDialog("Plans")), templates);
        await Execute(new AddNewTableViewProfileCommandExecutor(client, new AnsweringDialog("Ducts")), templates);
        await Execute(new AddNewJointElementsSelectionProfileCommandExecutor(client, new AnsweringDialog("Joints"),
            new Factory<IJointElementsSelectionProfileCreationCommandFactory>().Create(project)), templates);

        // The executors only send the commands: the test reads the model until the command bus has applied them.
        await Poll.Whether(() => Products(repository).Length >= 3);

        Assert.Equal([("Ducts", false, true), ("Joints", false, false), ("Plans", true, false)], Products(repository));
    }

    private static (string Name, bool ViewTemplate, bool TableViewProfile)[] Products(IConcurrentRepository repository)
    {
        using var read = repository.ReadConnection();
        return read.GetProducts()
            .Select(p => (p.GetProductName(), p.GetPredefinedFamilies<IDwgViewTemplate>().Any(), p.GetPredefinedFamilies<ITableViewProfile>().Any()))
            .OrderBy(p => p.Item1, StringComparer.Ordinal).ToArray();
    }

    /// <summary>
    /// The executor's own step for one item (the base's step takes a WPF owner window, a type that cannot load here).
    /// </summary>
    private static Task Execute(object executor, ProjectExplorerHierarchyTreeItem item) =>
        (Task)executor.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
            .Single(m => m.Name == "ExecuteAsync").Invoke(executor, [item])!;

    /// <summary>
    /// The product name dialog's answer: the name the user confirms, or a cancel for <see langword="null"/>.
    /// </summary>
    internal sealed class AnsweringDialog(string? name) : IProductNameInputDialog
    {
        public bool TryGetProductName(string windowTitle, out string productName)
        {
            productName = name ?? string.Empty;
            return name is not null;
        }
    }

    public void Dispose() => StartedApplication.DeleteDataFolder(_dataFolder);
}
