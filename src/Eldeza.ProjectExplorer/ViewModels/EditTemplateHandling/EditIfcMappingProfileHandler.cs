/*
 * Opens a modal editor for an IFC mapping profile. The profile and its family facade data are
 * fetched together in one repository command, and a failure becomes an error notification with no
 * window. On success, the facade data is stored in the shared actual-facades holder before
 * anything else runs. An edit history limited to 50 undo steps is then registered into a nested
 * lifetime, and the view model is created in that lifetime and shown in a modal window. The holder
 * is reset in a finally block, so it is cleared even when view model creation or the dialog
 * throws.
 */
using System.Runtime.CompilerServices;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.FamiliesExplorer;
using Eldeza.IfcMapping;
using Eldeza.IfcMapping.Commands;
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.IfcMapping.Visualization.View;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.Project;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
sealed class EditIfcMappingProfileHandler : IEditIfcMappingProfileHandler
{
    /// <summary>
    /// Upper bound on undo steps, passed to the edit history created for each editing session.
    /// </summary>
    private const int MaxUndoStackSize = 50;

    private readonly IAsyncLifetime _lifetime;
    private readonly IModalWindowService _windowService;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IFactory<IfcMappingData, Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentEditIfcMappingProfileViewModel> _viewModelFactory;
    private readonly FamiliesExplorer.IConcurrentActualFamilyFacadesDataHolder _actualFacadesDataHolder;

    public EditIfcMappingProfileHandler(IAsyncLifetime lifetime,
        IModalWindowService windowService,
        IConcurrentRepositoryCommandsClient commandsClient, 
        IConcurrentEventPublisher eventPublisher,
        IFactory<IfcMappingData, Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentEditIfcMappingProfileViewModel> viewModelFactory,
        FamiliesExplorer.IConcurrentActualFamilyFacadesDataHolder actualFacadesDataHolder)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(actualFacadesDataHolder);
        Guard.ThrowIf.Argument.IsNull(viewModelFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(windowService);
        _lifetime = lifetime;
        _windowService = windowService;
        _viewModelFactory = viewModelFactory;
        _actualFacadesDataHolder = actualFacadesDataHolder;
        _eventPublisher = eventPublisher;
        _commandsClient = commandsClient;
    }

    public bool CanExecute(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Only items in the IFC mapping profiles category are accepted; a null item throws.
        return item.Category.Equals(BuiltInCategories.IfcMappingProfiles);
    }
    
    public async Task ExecuteAsync(ProductId profileId)
    {
        // ConfigureAwait(true) keeps the continuation on the captured context, where the WPF
        // window below is constructed.
        var result = await _commandsClient.ExecuteCommandAsync(new GetIfcMappingProfileWithFamilyFacadeDatasCommand(profileId)).ConfigureAwait(true);

        // The explicitly typed out variable lets the compiler infer the output type for
        // TryGetFallibleCommandOutput.
        if (!result.TryGetFallibleCommandOutput(out var errors, out IfcMappingProfileWithFamilyFacadeDatas profileWithFacadesDatas))
        {
            // On this path SetData has not run yet, so the holder needs no reset.
            PublishNotificationAboutError(Eldeza.IfcMapping.Visualization.Resources.Strings.FailedToLoadIfcMappingProfileEditor(string.Join("; ", errors)));
            return;
        }
        
        // The facade data fetched with the profile is the actual one while the editor is open,
        // while the view model receives only the mapping part.
        _actualFacadesDataHolder.SetData(new ActualFamilyFacadesData(profileWithFacadesDatas.FamilyFacadeDatas));
        // The try starts only after SetData, so ResetData in the finally runs only when data was
        // actually set.
        try
        {
            // Disposing the nested lifetime after the modal dialog returns releases the view model
            // and the edit history built for this one editing session.
            var editHistory = new ConcurrentEditHistory(MaxUndoStackSize);
            // Unlike the other handlers, this CreateAsyncLifetime overload takes registrations and
            // is awaited; the edit history instance is passed in as an instance registration.
            await using (var nestedLifetime = await _lifetime.CreateAsyncLifetime(ConstantList.Create<IRegistration>(new InstanceRegistration<IProjectLifetimeTag>(editHistory))).ConfigureAwait(true))
            {
                var viewModel = _viewModelFactory.Create(nestedLifetime, profileWithFacadesDatas.IfcMapping);
                var window = new EditIfcMappingProfileWindow(viewModel);

                _windowService.ShowDialogOnOwner(window);
            }
        }
        finally
        {
            // Clears the facade data set before the try, whether the dialog closed normally or an
            // exception escaped.
            _actualFacadesDataHolder.ResetData();
        }
    }
    
    /// <summary>
    /// Routes error texts to the event publisher at Error level.
    /// </summary>
    private void PublishNotificationAboutError(string error)
    {
        _eventPublisher.PublishNotification(error, NotificationLevel.Error);
    }
}
