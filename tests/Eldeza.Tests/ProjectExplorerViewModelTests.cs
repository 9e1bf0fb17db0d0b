/*
 * Checks that the explorer view model's tree shows what the repository holds and follows later
 * changes. Each test opens a project on the instance's data folder and writes products, either by
 * repository transactions or by commands sent through the repository commands client. It then
 * resolves the explorer view model from the project lifetime. The tree fills and changes apart
 * from the test's thread, so each test waits with SpinWait.SpinUntil for up to 20 seconds. Every
 * read goes through ReadTree, which treats a read that meets an update as "not there yet". Failure
 * messages list what the tree held.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Constructions.Commands;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ViewDocuments;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// The project explorer's view model (Eldeza.ProjectExplorer): the open project's tree, which the project's explorer model fills from the
/// repository and keeps up to date; construction products (made through Eldeza.Constructions.CommandHandlers's handlers) show with their kind, number and
/// name from Eldeza.Constructions.CacheControllers's construction data.
/// </summary>
public sealed class ProjectExplorerViewModelTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_explorer_shows_the_projects_products_with_their_views_and_follows_a_product_added_to_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        // The opened project is named "Project1", the root's name asserted below.
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The family schema comes from the application lifetime, not from the project.
        var schema = new Factory<IConcurrentFamilyFacadeSchema>().Create(application.Lifetime);
        // Adds a product within the running transaction and gives it the predefined DWG view
        // template family. It asserts that the family was added, sets the product's name and
        // returns its id. Both templates in this test are made this way.
        ProductId NewTemplate(RepositoryWriteAccess access, string name)
        {
            var template = access.NewProduct();
            Assert.True(template.TryAddFamily(schema.GetPredefinedFamilyDescription(typeof(IDwgViewTemplate))!, out _));
            template.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, name);
            return template.Id;
        }
        // These are assigned inside the transaction's lambda and read after it returns.
        ProductId plans = default;
        ViewId view = default;
        // A single transaction makes the "Plans" template, looks it up by its model id and adds a
        // product space DWG view to it.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            plans = NewTemplate(access, "Plans");
            Assert.True(access.TryGetProduct(plans.ModelId, out var product));
            view = product.NewView<IProductSpaceDwgView>().Id;
        }, TransactionDescription.AddingProduct));
        // The explorer is made after "Plans" exists, so the first wait checks the tree's initial
        // fill.
        var explorer = new Factory<IConcurrentProjectExplorerViewModelProvider>().Create(project).ProjectExplorerViewModel;

        // Gives the sorted names of the root's model items. It gives an empty array while the root
        // is null or a read fails.
        string[] Names() => ReadTree(() => explorer.RepositoryItem?.GetModelItems().Select(item => item.Name.Text).Order().ToArray() ?? [], []);
        // Waits until the item with the "Plans" id also lists the view made for it. A null root
        // counts as false.
        Assert.True(SpinWait.SpinUntil(() => ReadTree(() => explorer.RepositoryItem?.GetModelItems().Any(item => item.Id == plans && item.Views.Any(v => v.Id == view)) ?? false, false),
            TimeSpan.FromSeconds(20)), string.Join(", ", Names()));
        Assert.Equal("Project1", explorer.RepositoryItem!.Name.Text);

        // "Sections" is added after the explorer exists, so the next wait shows the tree follows
        // new products.
        Assert.True(repository.TryExecuteTransaction(access => NewTemplate(access, "Sections"), TransactionDescription.AddingProduct));

        // Names are sorted, so the expected order does not depend on the order of insertion.
        Assert.True(SpinWait.SpinUntil(() => Names().SequenceEqual(["Plans", "Sections"]), TimeSpan.FromSeconds(20)), string.Join(", ", Names()));
    }

    [Fact]
    public async Task The_explorer_shows_a_building_with_its_level_made_through_the_command_bus_and_a_level_added_later()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var building = Output(await client.ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await client.ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        // The level is put into the building's structure with the identity transform.
        Output(await client.ExecuteCommandAsync(new InsertConstructionAsStructureChildCommand(building, level, TransformationMatrix.Identity)));
        var explorer = new Factory<IConcurrentProjectExplorerViewModelProvider>().Create(project).ProjectExplorerViewModel;

        // Formats each item that has construction data as "Kind Number Name". For example,
        // Building with "1" and "Building A" gives "Building 1 Building A". Items without
        // construction data give null, which OfType<string> drops.
        string[] Constructions() => ReadTree(() => explorer.RepositoryItem?.GetModelItems()
            .Select(item => item.ConstructionData is { } data ? $"{data.Kind} {data.Number} {data.Name}" : null)
            .OfType<string>().Order().ToArray() ?? [], []);
        // The level placed in the building still shows among the root's model items, next to the
        // building.
        Assert.True(SpinWait.SpinUntil(() => Constructions().SequenceEqual(["Building 1 Building A", "Level 1 Level 1"]),
            TimeSpan.FromSeconds(20)), string.Join(", ", Constructions()));

        // "Level 2" is created but placed in no structure.
        Output(await client.ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 2", "2")));

        Assert.True(SpinWait.SpinUntil(() => Constructions().SequenceEqual(["Building 1 Building A", "Level 1 Level 1", "Level 2 Level 2"]),
            TimeSpan.FromSeconds(20)), string.Join(", ", Constructions()));
    }

    /// <summary>
    /// Reads the explorer's tree from the test's thread: a read that meets the tree being updated (the program reads and
    /// updates it on the UI thread) is taken as not there yet, and read again.
    /// </summary>
    private static T ReadTree<T>(Func<T> read, T notYet)
    {
        try
        {
            return read();
        }
        catch (InvalidOperationException)
        {
            // Only InvalidOperationException is taken as "not there yet"; any other exception
            // propagates and fails the test.
            return notYet;
        }
    }

    public void Dispose()
    {
        // Removes the data folder the test's application worked in.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
