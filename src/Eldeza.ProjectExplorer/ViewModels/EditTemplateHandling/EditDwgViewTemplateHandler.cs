/*
 * Opens a modal editor for one DWG view layout template. The template is first loaded by id
 * through a repository command. If loading fails, an error notification is published and no window
 * opens. Otherwise a view model is created inside a nested lifetime, wrapped in an editor window
 * with a 50-step undo stack, and shown as a dialog. The lifetime is disposed once that call
 * returns. One overload also passes facade data and a selected layout to the window; the other
 * passes null for both.
 */
using System.Runtime.CompilerServices;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.DwgViewLayoutTemplate.Visualization.View;
using Eldeza.Editor.Basic.Events;
using Eldeza.EventBroker;
using Eldeza.FamiliesExplorer;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.Project;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
sealed class EditDwgViewTemplateHandler : IEditDwgViewTemplateHandler
{
    readonly IAsyncLifetime _lifetime;
    readonly IModalWindowService _windowService;
    readonly IConcurrentRepositoryCommandsClient _commandsClient;
    readonly IConcurrentEventPublisher _eventPublisher;
    readonly IFactory<ViewDesignTemplate, DwgViewLayoutTemplate.Visualization.ViewModel.IConcurrentEditDwgViewTemplateViewModel> _viewModelFactory;
    readonly IConcurrentActualFamilyFacadesDataHolder _facadesDataHolder;

    public EditDwgViewTemplateHandler(
        IAsyncLifetime lifetime,
        IModalWindowService windowService,
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentEventPublisher eventPublisher,
        IFactory<ViewDesignTemplate, DwgViewLayoutTemplate.Visualization.ViewModel.IConcurrentEditDwgViewTemplateViewModel> viewModelFactory,
        IConcurrentActualFamilyFacadesDataHolder facadesDataHolder)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(viewModelFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(windowService);
        Guard.ThrowIf.Argument.IsNull(facadesDataHolder);
        _facadesDataHolder = facadesDataHolder;
        _windowService = windowService;
        _lifetime = lifetime;
        _eventPublisher = eventPublisher;
        _commandsClient = commandsClient;
        _viewModelFactory = viewModelFactory;
    }

    public bool CanExecute(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Only the item's category decides the result: any item outside the DWG view templates
        // category returns false, and a null item throws.
        return item.Category.Equals(BuiltInCategories.DwgViewTemplates);
    }

    public Task ExecuteAsync(ProductId templateId,
        DwgViewTemplateWithFamilyFacadeDatas viewTemplateWithFamilyFacadesData,
        ProductInstanceId selectedLayoutId)
    {
        Guard.ThrowIf.Argument.IsNull(viewTemplateWithFamilyFacadesData);
        // The guard above means this path always hands the window non-null facade data, and the
        // layout id is lifted to a nullable value.
        return ShowEditViewTemplateWindow(templateId, viewTemplateWithFamilyFacadesData, selectedLayoutId);
    }

    public Task ExecuteAsync(ProductId templateId)
    {
        // selectedLayoutId keeps its default of null, so the window gets neither facade data nor a
        // preselected layout.
        return ShowEditViewTemplateWindow(templateId, null);
    }

    async Task ShowEditViewTemplateWindow(ProductId templateId,
        DwgViewTemplateWithFamilyFacadeDatas viewTemplateWithFamilyFacadesData,
        ProductInstanceId? selectedLayoutId = null)
    {
        // ConfigureAwait(true) resumes on the captured context, which the WPF window created below
        // needs when this is called from the UI thread.
        var result = 
            await _commandsClient
                .ExecuteCommandAsync(new GetDwgViewTemplateByIdCommand(templateId))
                .ConfigureAwait(true);

        // The errors are joined with "; ", so errors "A" and "B" become "A; B" in the notification
        // text. Returning here means no lifetime or view model is ever created.
        if (!result.TryGetFallibleCommandOutput<ViewDesignTemplate>(out var errors, out var viewTemplate))
        {
            _eventPublisher.PublishNotification(DwgViewLayoutTemplate.Visualization.Resources.Strings.FailedToLoadDwgViewTemplateEditor(string.Join("; ", errors)),
                NotificationLevel.Error);
            return;
        }

        // The view model is created in this nested lifetime, so disposing it after
        // ShowDialogOnOwner returns ends the view model together with the dialog.
        await using (var nestedLifetime = _lifetime.CreateAsyncLifetime())
        {
            var viewModel = _viewModelFactory.Create(nestedLifetime, viewTemplate);

            var window = new EditDwgViewTemplateWindow(
                facadesDataHolder: _facadesDataHolder,
                viewModel: viewModel,
                undoStackSize: 50,
                selectedLayoutId: selectedLayoutId,
                eventPublisher: _eventPublisher,
                viewTemplateWithFamilyFacadesData: viewTemplateWithFamilyFacadesData);

            _windowService.ShowDialogOnOwner(window);
        }
    }
}
