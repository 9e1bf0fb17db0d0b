/*
 * Offers a product-tree menu command that adds a drawing view named by the View2D resource, with
 * projection shown, to a product in the built-in components category, sending it through the
 * repository commands client.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using System.Threading.Tasks;

namespace Eldeza.ProjectDemo;

[ContextMenuCommand(typeof(Add2DViewContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class Add2DViewContextMenuCommandExecutor :
    ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;


    public Add2DViewContextMenuCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        _commandsClient = commandsClient;
    }


    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        // Only items in the built-in components category pass, so the command is unavailable for
        // items of any other category.
        return item.Category.Equals(ModelsRepository.BasicData.BuiltInCategories.Components);
    }


    protected override Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        var productId = item.ModelId;
        var viewCreationData = new ProductDwgViewCreationData(Resources.Strings.View2D, showProjection: true);
        // The result of SendCommand is neither awaited nor checked, and the method returns a task
        // that is already complete.
        _commandsClient.SendCommand(new AddDwgViewToProductCommand(productId, viewCreationData));
        return Task.CompletedTask;
    }
}
