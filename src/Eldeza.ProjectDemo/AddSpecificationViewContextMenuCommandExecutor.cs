/*
 * Offers a context-menu command on component product items that asks for a specification type in a
 * modal dialog and then sends a repository command adding a specification view to that product.
 * ExecuteAsync calls TryGetSpecificationType, which shows AddSpecificationWindow over the injected
 * view model and reads the chosen type back from it. If the dialog is cancelled or no type is
 * selected, nothing is sent.
 */
namespace Eldeza.ProjectDemo;

using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.BasicData;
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

/// <summary>
/// Pairs this executor with AddSpecificationViewContextMenuCommandDescriptor and
/// IProjectLifetimeTag.
/// </summary>
[ContextMenuCommand(typeof(AddSpecificationViewContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class AddSpecificationViewContextMenuCommandExecutor : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IModalWindowService _modalWindowService;
    /// <summary>
    /// One view model instance serves every dialog this executor opens, and its
    /// SelectedSpecificationType is read after the dialog closes.
    /// </summary>
    private readonly IConcurrentAddSpecificationViewModel _addSpecificationViewModel;

    public AddSpecificationViewContextMenuCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient, IModalWindowService modalWindowService, IConcurrentAddSpecificationViewModel addSpecificationViewModel)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(addSpecificationViewModel);

        _commandsClient = commandsClient;
        _modalWindowService = modalWindowService;
        _addSpecificationViewModel = addSpecificationViewModel;
    }

    /// <summary>
    /// The command is accepted only for items whose category equals BuiltInCategories.Components.
    /// </summary>
    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        return item.Category.Equals(BuiltInCategories.Components);
    }

    protected override Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        if (!TryGetSpecificationType(out var specificationType))
        {
            return Task.CompletedTask;
        }

        // The command carries the product's model id and the chosen type. Nothing is awaited, so
        // the returned task is already complete.
        _commandsClient.SendCommand(new AddSpecificationViewCommand(item.ModelId, specificationType));

        return Task.CompletedTask;
    }

    private bool TryGetSpecificationType(out SpecificationType specificationType)
    {
        var window = new AddSpecificationWindow(_addSpecificationViewModel);

        // A null dialog result counts as false, so closing the window without confirming is
        // treated like a cancel. A confirmed dialog with no type selected is rejected too.
        if (!_modalWindowService.ShowDialogOnOwner(window, null).GetValueOrDefault() ||
            !_addSpecificationViewModel.SelectedSpecificationType.HasValue)
        {
            specificationType = default;
            return false;
        }

        specificationType = _addSpecificationViewModel.SelectedSpecificationType.Value;

        return true;
    }
}
