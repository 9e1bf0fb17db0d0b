/*
 * Offers a context-menu command on component product items that lets the user pick a profile in a
 * modal dialog. It then sends a repository command adding a table view to the product, with the
 * picked profile's model id as the template. Each run creates a child lifetime, builds the view
 * model from the factory for the target product inside it, shows AddTableViewWindow and disposes
 * the lifetime on return. Nothing is sent if the dialog is not confirmed or no profile is
 * selected.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.Container;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ProjectExplorer.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System.Threading.Tasks;
using System.Windows;

[ContextMenuCommand(typeof(AddTableViewContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddTableViewContextMenuCommandExecutor : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IModalWindowService _modalWindowService;
    /// <summary>
    /// Takes the target product's model id along with the lifetime the view model is created in.
    /// </summary>
    private readonly IFactory<ModelId, IAddTableViewViewModel> _viewModelFactory;
    private readonly ILifetime _lifetime;

    public AddTableViewContextMenuCommandExecutor(
        IModalWindowService modalWindowService, IFactory<ModelId, IAddTableViewViewModel> viewModelFactory, 
        ILifetime lifetime, IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(viewModelFactory);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);

        _modalWindowService = modalWindowService;
        _viewModelFactory = viewModelFactory;
        _lifetime = lifetime;
        _commandsClient = commandsClient;
    }

    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Only the Components category qualifies, the same rule as the add-specification command.
        return item.Category.Equals(ModelsRepository.BasicData.BuiltInCategories.Components);
    }

    protected override Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The target product's id is passed in so the view model is built for that product.
        if (TryGetTemplateProduct(item.ModelId, out var templateProductId))
        {
            _commandsClient.SendCommand(new AddTableViewCommand(item.ModelId, templateProductId));
        }

        return Task.CompletedTask;
    }

    private bool TryGetTemplateProduct(ModelId targetProductId, out ModelId templateProductId)
    {
        // Disposed when the method returns, after SelectedProfile's model id has been read, so the
        // view model's scope ends with this one dialog.
        using var lifetime = _lifetime.CreateLifetime();

        var viewModel = _viewModelFactory.Create(lifetime, targetProductId);
        var window = new AddTableViewWindow(viewModel);

        var result = _modalWindowService.ShowDialogOnOwner(window, null);

        // A window closed without confirming gives null or false, and the method returns false. A
        // result of true with SelectedProfile still null also returns false.
        if (!result.HasValue || !result.Value || viewModel.SelectedProfile == null)
        {
            templateProductId = default;
            return false;
        }

        templateProductId = viewModel.SelectedProfile.RepositoryObjectId.ModelId;
        return true;
    }
}
