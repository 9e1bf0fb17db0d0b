/*
 * Offers a context-menu command on view items that lets the user pick a Dwg view template in a
 * modal dialog and then sends a repository command applying that template to the view. CanExecute
 * accepts only items in the Components category whose view data is ISpaceDwgViewData with
 * ShowProjection set. ExecuteAsync creates a child lifetime, builds the view model inside it,
 * shows ApplyDwgViewTemplateWindow and sends the command only when the dialog is confirmed and a
 * template is selected.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.Container;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ProjectExplorer.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using System.Threading.Tasks;
using System.Windows;
using static Eldeza.ModelsRepository.BasicData.BuiltInCategories;

[ContextMenuCommand(typeof(ApplyDwgViewTemplateContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class ApplyDwgViewTemplateContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ViewItem>
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IFactory<IApplyDwgViewTemplateViewModel> _viewModelFactory;
    private readonly IModalWindowService _modalWindowService;
    private readonly ILifetime _lifetime;

    public ApplyDwgViewTemplateContextMenuCommandExecutor(
        IConcurrentRepositoryCommandsClient commandsClient, IFactory<IApplyDwgViewTemplateViewModel> viewModelFactory, ILifetime lifetime, IModalWindowService modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(viewModelFactory);
        Guard.ThrowIf.Argument.IsNull(commandsClient);

        _commandsClient = commandsClient;
        _viewModelFactory = viewModelFactory;
        _lifetime = lifetime;
        _modalWindowService = modalWindowService;
    }

    protected override bool CanExecute(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The property pattern fails for null view data and for any other view data type, so such
        // items return false whatever their category.
        return item.ViewData is ISpaceDwgViewData { ShowProjection: true } &&
        item.Category.Equals(Components);
    }

    protected override Task ExecuteAsync(ViewItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The child lifetime is disposed when ExecuteAsync returns, after the command has been
        // sent.
        using var lifetime = _lifetime.CreateLifetime();
        var viewModel = _viewModelFactory.Create(lifetime);
        var window = new ApplyDwgViewTemplateWindow(viewModel);

        if (_modalWindowService.ShowDialogOnOwner(window, null).GetValueOrDefault())
        {
            if (viewModel.SelectedTemplate.HasValue)
            {
                // Pairs the view item's id with the selected template's ProductId.
                _commandsClient.SendCommand(new ApplyDwgViewTemplateCommand(item.Id, viewModel.SelectedTemplate.Value.ProductId));
            }
        }

        return Task.CompletedTask;
    }
}
