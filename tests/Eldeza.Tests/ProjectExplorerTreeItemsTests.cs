/*
 * Tests the project explorer's tree items and the context menu commands offered on them. Each
 * async test starts its own application over the instance's temporary data folder. It creates that
 * folder and makes a project lifetime tagged IProjectLifetimeTag, which gets the project
 * configuration and its location as instances. It then resolves the services under test from that
 * lifetime through Factory<T>.Create. The ordering test needs no application: it builds folder and
 * construction items by hand and sorts them with the comparers. Dispose removes the data folder if
 * a test created it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.Sorting;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.ProjectExplorer;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ProjectExplorer's tree items and the context menu commands on them, in a project lifetime of the started application.
/// </summary>
public sealed class ProjectExplorerTreeItemsTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new class instance for each test, so each test gets its own folder under the
    /// temp path, named by a fresh GUID in "N" format (32 hex digits, no hyphens).
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_explorers_menus_offer_the_copy_of_a_products_category_and_the_removal_of_a_components_element()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // The project lifetime is declared after the application, so it is disposed first. Its
        // registrations are the configuration and its location, the same pair every test in this
        // file hands over.
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        var commands = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project);
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        // For each of the two copy commands, sorted by Id, asks CanExecute on a one-item
        // selection: a product item "Fan" in the given category. "CopyDocumentationSetCommand"
        // sorts before "CopyProductCommand", so the result reads [documentation set copy, product
        // copy].
        bool[] Offers(CategoryName category) => commands.Where(c => c.Id is "CopyProductCommand" or "CopyDocumentationSetCommand").OrderBy(c => c.Id)
            .Select(c => c.CanExecute([new ProductItem("Fan", ProductId.Empty, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer())]))
            .ToArray();

        // In Components only the product copy is offered: [false, true].
        Assert.Equal([false, true], Offers(BuiltInCategories.Components));
        Assert.Equal([true, false], Offers(BuiltInCategories.DocumentationSets));
        // Items in the trash can get neither copy command.
        Assert.Equal([false, false], Offers(BuiltInCategories.TrashCan));
        // Single throws unless exactly one command has this Id, so a missing or doubled
        // registration fails here.
        var remove = new Factory<IReadOnlyList<IContextMenuCommand<ProductStructureItem>>>().Create(project).Single(c => c.Id == "RemoveElementFromComponentCommand");
        // An item built with a ProductInstanceId, an element placed in a component, can be removed
        // from its component. An item built with a ProductId, as on the next line, cannot.
        Assert.True(remove.CanExecute([new ProductStructureItem("Fan", ProductInstanceId.Empty, false, new ProductStructureItemComparer())]));
        Assert.False(remove.CanExecute([new ProductStructureItem("Unit", ProductId.Empty, new ProductStructureItemComparer())]));
    }

    [Fact]
    public async Task The_tree_of_an_open_project_has_its_root_named_after_the_project_file()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Plant.edz");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));

        // Build gives the root item of the new project's tree.
        var root = new Factory<IRepositoryItemBuilder>().Create(project).Build();

        // The project file "Plant.edz" gives the root the name "Plant", without its extension.
        Assert.Equal("Plant", root.Name.Text);
        Assert.Empty(root.GetModelItems());
    }

    [Fact]
    public async Task A_folder_the_user_closed_is_closed_again_when_the_project_opens_again()
    {
        using var application = new StartedApplication(_dataFolder);
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        // Each call opens a new project lifetime on the same configuration, makes the Components
        // folder item, reads whether it is expanded and then closes it. The lifetime is disposed
        // when the call returns, so a second call sees only what the first one left behind.
        async Task<bool> IsExpandedAfterClosing()
        {
            await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
                new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
            var folder = new Factory<IConcurrentProjectExplorerHierarchyTreeItemFactory>().Create(project)
                .Create(BuiltInCategories.Components, new RepositoryItemComparer(), null);
            var isExpanded = folder.IsExpanded;
            folder.IsExpanded = false;
            return isExpanded;
        }

        // On first opening the folder is expanded; the second opening finds it closed, as the
        // first left it.
        Assert.True(await IsExpandedAfterClosing());
        Assert.False(await IsExpandedAfterClosing());
    }

    [Fact]
    public void The_top_folders_keep_their_order_and_constructions_sort_by_number_with_unnumbered_ones_last()
    {
        var custom = new CategoryName("Ducts");
        // Select is deferred, so each enumeration of folders makes new items: folders.First()
        // below and the Order call each work on their own items.
        var folders = new[] { BuiltInCategories.TrashCan, BuiltInCategories.DocumentationSets, custom, BuiltInCategories.Template, BuiltInCategories.Components }
            .Select(c => new ProjectExplorerHierarchyTreeItem(c, new RepositoryItemComparer()));
        // The constructions have a blank number " ", "10" and "2", and the trash can folder is
        // mixed in among them.
        var constructions = new CategorizedTreeItem[] { Construction("Roof", " "), Construction("Level 10", "10"), Construction("Level 2", "2"), folders.First() };

        // The top folders come out in a fixed order, whatever order they were given in: the custom
        // category first, then Components, Template, DocumentationSets and TrashCan.
        Assert.Equal([custom, BuiltInCategories.Components, BuiltInCategories.Template, BuiltInCategories.DocumentationSets, BuiltInCategories.TrashCan],
            folders.Order(new RepositoryItemComparer()).Select(f => f.Category));
        // The folder sorts before the constructions. Numbers compare by value, so "2" comes before
        // "10", where text order would put "10" first. The blank-numbered "Roof" goes last.
        Assert.Equal([BuiltInCategories.TrashCan.Name, "Level 2", "Level 10", "Roof"], constructions.Order(ConstructionProductItemComparer.Instance).Select(i => i.Name.Text));
    }

    /// <summary>
    /// Makes a product item in the Constructions category and gives it Level construction data with
    /// the number and name passed in; the name serves as both item name and construction name.
    /// </summary>
    private static ProductItem Construction(string name, string number)
    {
        var item = new ProductItem(name, ProductId.Empty, new NoClicks(), new(ConstantList.Create(BuiltInCategories.Constructions)), new RepositoryItemComparer());
        item.UpdateConstructionData(new ProductConstructionData(ConstructionKind.Level, number, name));
        return item;
    }

    /// <summary>
    /// A click handler that does nothing and completes at once, for items that are sorted and never
    /// clicked.
    /// </summary>
    private sealed class NoClicks : IProductItemClickHandler
    {
        public Task ExecuteAsync(ProductItem productItem) => Task.CompletedTask;
    }

    /// <summary>
    /// The ordering test never creates the folder, so deletion is guarded by the existence check.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
