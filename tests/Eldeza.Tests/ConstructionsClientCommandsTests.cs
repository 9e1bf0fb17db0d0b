/*
 * Exercises two construction client commands inside an opened project. The first test creates two
 * named products with a space graphic model and gives one of them a building section as its root.
 * It then checks, through the explorer's context menu command, that adding a root is offered only
 * for the other product and only under the components category. The second test creates four
 * constructions and waits until the provider has cached them. It then opens the insertion view
 * model for the custom one and checks the order of the offered constructions, the default
 * selection and how the X offset enters the placement.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Constructions.ClientCommands.AddRootConstruction;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.ClientCommands in an open project: the explorer offers to add a root construction to a component product that has none,
/// and the insertion dialog's view model lists the other construction products by kind, then name.
/// </summary>
public sealed class ConstructionsClientCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_root_construction_is_offered_on_a_component_product_without_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Both products are built the same way; only withRoot later receives a root construction.
        ProductId withRoot = NewModelProduct(project), withoutRoot = NewModelProduct(project);
        var section = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section", "1")));
        // Inserting the section as the root of withRoot is what later stops the command from being
        // offered for it.
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(withRoot.ModelId, section, TransformationMatrix.Identity)));
        // Picks the menu command by its id among all registered explorer commands; Single fails if
        // it is missing or registered twice.
        var addRoot = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project).Single(c => c.Id == "AddRootConstructionCommand");
        var clickHandler = new Factory<IProductItemClickHandler>().Create(project);
        // Builds a one-item selection for the product under a single category and asks whether the
        // command can run on it.
        bool Offered(ProductId id, CategoryName category) =>
            addRoot.CanExecute([new ProductItem("Fan", id, clickHandler, new(ConstantList.Create(category)), new RepositoryItemComparer())]);

        // The project's mappings (Eldeza.Constructions.CacheControllers's controller) tell the product's root once they are built of the model.
        Assert.True(SpinWait.SpinUntil(() => !Offered(withRoot, BuiltInCategories.Components), TimeSpan.FromSeconds(20)));
        // withoutRoot is offered under Components but not under Constructions, so the category
        // counts as well as the missing root.
        Assert.Equal([true, false], [Offered(withoutRoot, BuiltInCategories.Components), Offered(withoutRoot, BuiltInCategories.Constructions)]);
    }

    [Fact]
    public async Task The_insertion_lists_the_other_constructions_by_kind_then_name_and_places_at_the_offset()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The awaits run left to right, so the four constructions are created one after another.
        var (house, roof, host, floor) = (await Create(project, ConstructionKind.Building, "House"), await Create(project, ConstructionKind.Level, "Roof"),
            await Create(project, ConstructionKind.Custom, "Host"), await Create(project, ConstructionKind.Level, "Floor"));
        var products = new Factory<IConcurrentConstructionProductsProvider>().Create(project);
        // Excluding host leaves three, so this waits until all four are cached before the view
        // model reads them.
        Assert.True(SpinWait.SpinUntil(() => products.GetConstructionProductsExcept(host).Count == 3, TimeSpan.FromSeconds(20)));

        // The factory resolved from the project is itself a factory, then called with the project
        // and the model that receives the root.
        var viewModel = new Factory<IFactory<ModelId, IConcurrentInsertRootConstructionViewModel>>().Create(project).Create(project, host);
        viewModel.X = new Meter(2);

        // Host is left out; the two levels come first, Floor before Roof by name, and the building
        // follows them.
        Assert.Equal([floor, roof, house], viewModel.Constructions.Select(c => c.Id));
        // The first listed construction is preselected, and with a selection the insertion is
        // allowed.
        Assert.Equal((floor, true), (viewModel.SelectedConstruction!.Id, viewModel.CanInsert));
        // Setting X to 2 m gives a placement translated 2 m along x, with y and z at zero.
        Assert.Equal(new Position3D(new Meter(2), Meter.Zero, Meter.Zero), viewModel.Placement.Translation);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Sends a create command for the given kind and name and returns the new construction's model
    /// id.
    /// </summary>
    private static async Task<ModelId> Create(IAsyncNestedLifetime project, ConstructionKind kind, string name) =>
        Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(kind, name, "1")));

    private static ProductId NewModelProduct(IAsyncNestedLifetime project)
    {
        ProductId id = default;
        // Names the product and adds a space graphic model family; the id is captured from inside
        // the transaction lambda.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Fan", null);
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            id = product.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id;
    }
}
