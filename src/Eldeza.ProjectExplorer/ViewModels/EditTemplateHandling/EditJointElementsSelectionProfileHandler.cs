/*
 * Opens a modal editor for a joint elements selection profile. Its editing data is loaded by id
 * through a repository command, and a failed load publishes an error notification and opens
 * nothing. On success, a view model is created from that data inside a nested lifetime and shown
 * in a dialog window. The lifetime is disposed after the dialog call returns.
 */
using System.Runtime.CompilerServices;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.JointElementsSelectionProfile.Commands;
using Eldeza.JointElementsSelectionProfile.Visualization.View;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
sealed class EditJointElementsSelectionProfileHandler : IEditJointElementsSelectionProfileHandler
{
    readonly IAsyncLifetime _lifetime;
    readonly IModalWindowService _windowService;
    readonly IConcurrentRepositoryCommandsClient _commandsClient;
    readonly IConcurrentEventPublisher _eventPublisher;
    readonly IFactory<JointElementsSelectionProfileEditingData, IConcurrentEditJointElementsSelectionProfileViewModel> _viewModelFactory;

    public EditJointElementsSelectionProfileHandler(IAsyncLifetime lifetime, 
        IModalWindowService windowService,
        IConcurrentRepositoryCommandsClient commandsClient, 
        IConcurrentEventPublisher eventPublisher,
        IFactory<JointElementsSelectionProfileEditingData, IConcurrentEditJointElementsSelectionProfileViewModel> viewModelFactory)
    {
        Guard.ThrowIf.Argument.IsNull(viewModelFactory);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(windowService);
        _lifetime = lifetime;
        _windowService = windowService;
        _commandsClient = commandsClient;
        _eventPublisher = eventPublisher;
        _viewModelFactory = viewModelFactory;
    }

    public bool CanExecute(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Only items in the joint elements selection profiles category are accepted; a null item
        // throws.
        return item.Category.Equals(BuiltInCategories.JointElementsSelectionProfiles);
    }

    public async Task ExecuteAsync(ProductId templateId)
    {
        // ConfigureAwait(true) resumes on the captured context so the window below is created
        // there.
        var result = await _commandsClient
            .ExecuteCommandAsync(new GetJointElementsSelectionProfileEditingDataCommand(templateId))
            .ConfigureAwait(true);

        // editingData is declared nullable, but it is only used on the success path, after this
        // check.
        if (!result.TryGetFallibleCommandOutput(out var errors, out JointElementsSelectionProfileEditingData? editingData))
        {
            _eventPublisher.PublishNotification(
                JointElementsSelectionProfile.Visualization.Resources.Strings.FailedToLoadJointElementsSelectionProfileEditor(string.Join("; ", errors)),
                NotificationLevel.Error);
            return;
        }

        // The lifetime is stored in a variable first so that ConfigureAwait can be applied to its
        // asynchronous disposal.
        var nestedLifetime = _lifetime.CreateAsyncLifetime();
        // ConfigureAwait(false) lets the code after disposal run off the captured context; nothing
        // UI-bound follows it in this method.
        await using (nestedLifetime.ConfigureAwait(false))
        {
            // The view model is created in the nested lifetime, so disposing that lifetime ends
            // the view model with the dialog.
            var viewModel = _viewModelFactory.Create(nestedLifetime, editingData);

            _windowService.ShowDialogOnOwner(new EditJointElementsSelectionProfileWindow(viewModel));
        }
    }
}
