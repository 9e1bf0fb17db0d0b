/*
 * Drives the construction client commands in a project opened through
 * StartedApplication.OpenProject. Commands are sent through the Client helper, and their results
 * are unwrapped with Output, both imported from ProjectCommands. The first test checks where the
 * new construction menu entry is offered and creates a building from its view model. The second
 * builds a building with a level inside a model and an element in that model. It then runs, step
 * by step, the queries and commands the bind command makes around its window, and reads the
 * binding back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Constructions.ClientCommands.AddNewConstruction;
using Eldeza.Constructions.ClientCommands.BindToConstruction;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.ClientCommands's construction commands as the project reaches them: the new construction entry of the explorer's Constructions
/// folder with its dialog's view model, and Eldeza.CadConstructions.CadIntegration's bind command's steps around its window (the tree and object states
/// query, the view model's choice, the binding command), read back from the model.
/// </summary>
public sealed class ConstructionClientCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_construction_is_added_from_the_Constructions_folder_with_the_kind_name_and_number_of_its_dialog()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Single picks the one menu command with this Id and throws if there is none or more than
        // one.
        var addNew = new Factory<IReadOnlyList<IContextMenuCommand<IProjectExplorerTreeItem>>>().Create(project).Single(c => c.Id == "AddNewConstructionCommand");
        // Wraps a category in an explorer tree item and asks whether the command can run on it.
        bool Offered(CategoryName category) => addNew.CanExecute([new ProjectExplorerHierarchyTreeItem(category, new RepositoryItemComparer())]);
        // The executor shows the WPF dialog on its view model and sends what the view model holds once it closes.
        var viewModel = new Factory<IConcurrentCreateConstructionViewModel>().Create(project);
        // Read before any name is set, so it shows what the view model allows with a blank name.
        var blankName = viewModel.CanCreate;
        viewModel.ConstructionName = "Tower";
        viewModel.ConstructionNumber = "2";

        // Kind is never set, so its default is sent; the INewBuilding facade read back below shows
        // the result is a building.
        var created = Output(await Client(project).ExecuteCommandAsync(
            new CreateConstructionCommand(viewModel.Kind, viewModel.ConstructionName, viewModel.ConstructionNumber)));

        // The entry is offered on the Constructions folder but not on the Components folder.
        Assert.Equal([true, false], new[] { BuiltInCategories.Constructions, BuiltInCategories.Components }.Select(Offered));
        Assert.False(blankName);
        Assert.Equal(ConstructionKind.Building, viewModel.Kinds[0]);
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(created, out var product));
        // The created product exposes the building facade, which carries the name and number from
        // the view model.
        Assert.True(((IReadOnlyProductInstanceComposition)product).TryGetPredefinedFacade<INewBuilding>(out var building));
        Assert.Equal(("Tower", "2"), (building.Name, building.Number));
    }

    [Fact]
    public async Task An_element_of_a_model_is_bound_to_the_level_chosen_in_the_bind_dialog_s_tree()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The bind command was registered with the host when the application started.
        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_BIND_TO_CONSTRUCTION"));
        var building = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Building, "Building A", "1")));
        var level = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.Level, "Level 1", "1")));
        // The level becomes a structure child of the building, using the identity transformation.
        Output(await Client(project).ExecuteCommandAsync(new InsertConstructionAsStructureChildCommand(building, level, TransformationMatrix.Identity)));
        var model = NewModelProduct(project, "Model");
        // The building becomes the model's root construction, so the model's tree runs from
        // building to level.
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(model, building, TransformationMatrix.Identity)));
        var element = NewElement(project, model);

        // What Eldeza.CadConstructions.CadIntegration's bind command does around its window: the tree and object states, the window's view model, the user's pick, the binding.
        var states = Output(await Client(project).ExecuteCommandAsync(new SelectConstructionTreeAndObjectStatesCommand(model, ConstantSet.Create(element))));
        // TryGetTree yields the construction tree together with the states of the queried objects.
        Assert.True(states.TryGetTree(out var tree, out var objectStates));
        var viewModel = new BindToConstructionViewModel(tree, objectStates);
        // Tree[0] is the building, and its single child is the level.
        var levelNode = Assert.Single(viewModel.Tree[0].Children);
        levelNode.IsSelected = true;
        // Selecting the node sets SelectedConstruction, and the view model then picks which of the
        // objects must change.
        var toBind = viewModel.SelectObjectIdsToChange(viewModel.SelectedConstruction!);
        Output(await Client(project).ExecuteCommandAsync(new BindObjectsToConstructionCommand(toBind, levelNode.Id)));

        // The caption joins the name and number with a space: "Level 1" and "1" give "Level 1 1".
        Assert.Equal(("Level 1 1", BindOutcome.Binds), (viewModel.SelectedConstructionCaption, Assert.Single(viewModel.Objects).Outcome));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductInstance(element, out var bound));
        // The element's binding family, read even when not attached, must name the chosen level.
        Assert.Equal(levelNode.Id, bound.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().Facade().ConstructionId);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// In one AddingProduct transaction, creates a product "Element" with a space graphic model
    /// family and adds an instance of it to the owner model's product. Returns that instance's id,
    /// which the lambda writes back to the local variable.
    /// </summary>
    private static ProductInstanceId NewElement(IAsyncNestedLifetime project, ModelId owner)
    {
        ProductInstanceId id = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var part = access.NewNamedProduct("Element", null);
            part.AddFamilyOrThrow<ISpaceGraphicModel>();
            Assert.True(access.TryGetProduct(owner, out IProduct? product, ObjectAccessStrategy.Available));
            id = product.NewProductInstance(part).Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id;
    }
}
