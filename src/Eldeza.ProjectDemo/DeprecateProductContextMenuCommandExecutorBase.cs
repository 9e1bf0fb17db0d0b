/*
 * Deprecates a product chosen in the project explorer. It first sends a deprecate command for the
 * item's model id. If the repository reports that instances exist in other products, it looks up
 * those products' names in the product cache and shows them in a modal dialog. If the user
 * confirms, it sends a second command that deprecates the product together with those instances.
 * ExecuteAsync is sealed, so subclasses cannot change this flow.
 */
using Eldeza.ContextMenu;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ProjectExplorer.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using Eldeza.ProjectDemo.Resources;
using Eldeza.Core.Wpf;

namespace Eldeza.ProjectDemo
{
    /// <summary>
    /// The three services are checked for null and stored once in the constructor, then reused by
    /// every execution.
    /// </summary>
    public abstract class DeprecateProductContextMenuCommandExecutorBase :
        ProjectExplorerAvailableModelItemContextMenuCommandExecutor
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IModalWindowService _modalWindowService;
        private readonly IConcurrentDataCache<IProductData> _productDataCache;

        protected DeprecateProductContextMenuCommandExecutorBase(
            IConcurrentRepositoryCommandsClient commandsClient,
            IModalWindowService modalWindowService,
            IConcurrentDataCache<IProductData> productDataCache)
        {
            ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
            ThrowIf.Argument.IsNull(productDataCache, nameof(productDataCache));

            _commandsClient = commandsClient;
            _modalWindowService = modalWindowService;
            _productDataCache = productDataCache;
        }

        protected sealed override async Task ExecuteAsync(ProductItem item)
        {
            ThrowIf.Argument.IsNull(item, nameof(item));

            // ConfigureAwait(true) resumes on the captured context, so the dialog created later in
            // this method is built on the same context the command started on.
            var commandResult = await _commandsClient
                .ExecuteCommandAsync(new DeprecateProductCommand(item.ModelId))
                .ConfigureAwait(true);
            // When the command yields no output, the method ends without showing anything or
            // sending further commands.
            if (commandResult.TryGetOutput(out var output))
            {
                switch (output.State)
                {
                    // The product was deleted outright, so there is nothing more to do.
                    case ProductDeprecateState.Deleted:
                        break;
                    case ProductDeprecateState.InstancesInOtherProductsExist:
                        var blockingProductNames = new List<string>(output.BlockingProducts.Count);
                        foreach (var blockingProductId in output.BlockingProducts)
                        {
                            // Only blocking products present in the cache contribute a name;
                            // others are skipped. For example, three blocking ids with one not
                            // cached give a dialog listing two names.
                            if (_productDataCache.TryGetCachedData(blockingProductId.AsUntyped(), out var blockingProductData))
                            {
                                var productName = blockingProductData.ProductName;
                                blockingProductNames.Add(productName.Name);
                            }
                        }
                        var listViewModel = new BlockingProductListViewModel(blockingProductNames);
                        var listWindow = new BlockingProductListWindow(listViewModel);
                        var dialogResult = _modalWindowService.ShowDialogOnOwner(listWindow);
                        // Only an explicit true counts as confirmation; false or a null result
                        // leaves the product undeprecated.
                        if (dialogResult == true)
                        {
                            // Nothing after this await touches the dialog, so the continuation
                            // does not need the original context.
                            await _commandsClient
                                .ExecuteCommandAsync(new DeprecateProductWithInstancesCommand(item.ModelId))
                                .ConfigureAwait(false);
                        }
                        break;
                    default:
                        // Any state other than the two handled ones is rejected with an exception.
                        throw new ArgumentOutOfRangeException(nameof(output.State), output.State, null);
                }
            }
        }
    }
}
