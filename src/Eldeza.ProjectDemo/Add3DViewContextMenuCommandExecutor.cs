/*
 * Offers a product-tree menu command that adds a drawing view named by the View3D resource,
 * without projection, to a product in the built-in components category, sending it through the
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

[ContextMenuCommand(typeof(Add3DViewContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class Add3DViewContextMenuCommandExecutor :
    ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;


    public Add3DViewContextMenuCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        _commandsClient = commandsClient;
    }


    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        return item.Category.Equals(ModelsRepository.BasicData.BuiltInCategories.Components);
    }


    protected override Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        var productId = item.ModelId;
        // showProjection is false here; apart from the view name, this is the only behavioral
        // difference from the 2D executor.
        var viewCreationData = new ProductDwgViewCreationData(Resources.Strings.View3D, showProjection: false);
        // The result of SendCommand is neither awaited nor checked, and the method returns a task
        // that is already complete.
        _commandsClient.SendCommand(new AddDwgViewToProductCommand(productId, viewCreationData));
        return Task.CompletedTask;
    }
}
