/*
 * Implements a transparent project-document command that assigns a layer to selected product
 * instances in a view. InvokeAsync gets or prompts for a selection, then keeps only view
 * representations whose layer can be overridden. It takes the layer name from context-menu
 * parameters or, when there are none, from a keyword prompt over the document's available layers.
 * Each kept representation becomes one ProductInstanceLayerChangedEventArgs, and all of them
 * travel in a single SetProductInstancesLayerCommand sent through the repository client. Every
 * early exit prints a message or publishes a warning, then returns a completed task without
 * sending anything.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Editor.Basic.Events.Layers;
using Eldeza.EventBroker;
using Eldeza.Notification;
using Eldeza.RepositoryCommands;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands.Layers;

/// <summary>
/// Команда для установки слоя экземплярам компоновки.
/// </summary>
//  Наименования команд и кнопок не используются как идентификаторы.
//  Используются Display names.
//  Тем не менее, пока не реализовано обновление ленты, используются константные
//  наименования. Если поменяется наименование кнопки, то изменится имя команды,
//  связанной с кнопкой ленты.
[ProjectDocumentCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_SET_LAYER",
    typeof(SetProductInstancesLayerCommandDescriptionProvider),
    ModalCadCommandType.Transparent)]
internal sealed class SetProductInstancesLayerCadCommand : IProjectDocumentCommand
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentMenuCommandParametersManager _parametersManager;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentLayerNamesSorter _layerNamesSorter;

    /// <summary>
    /// All four services are required; a null one throws before any field is assigned.
    /// </summary>
    public SetProductInstancesLayerCadCommand(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentMenuCommandParametersManager parametersManager,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentLayerNamesSorter layerNamesSorter)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(parametersManager);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(layerNamesSorter);
        _commandsClient = commandsClient;
        _parametersManager = parametersManager;
        _eventPublisher = eventPublisher;
        _layerNamesSorter = layerNamesSorter;
    }

    public CadTask InvokeAsync(
        CadCommandEnvironmentProvider provider,
        ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);
        // Uses the current selection or prompts for one; if nothing ends up selected, a message is
        // printed and the command stops without changes.
        if (!parameters.Document.SelectionSetManager.TrySelectAnyLevelEntitiesIfNotSelected(
            Strings.SelectProductInstanceToSetLayer,
            out var selection))
        {
            provider.CadEnvironment.InputManager.Print(Strings.ProductInstanceMustBeSelected);
            return CadTask.CompletedTask;
        }

        // Keeps only representations that implement IViewRepresentationWithOverridableLayer; when
        // the filter fails, the same message is printed as for an empty selection.
        if (!SelectionUtils.TryFilterAnyLevelViewRepresentations<IViewRepresentationWithOverridableLayer>(
            provider.CadEnvironment.OpenCadObjectService,
            selection,
            out var filteredSelection))
        {
            provider.CadEnvironment.InputManager.Print(Strings.ProductInstanceMustBeSelected);
            return CadTask.CompletedTask;
        }

        // Context-menu parameters take priority, and the command-line prompt runs only when no
        // SetProductInstancesLayerCadCommandParameters are obtained.
        if (!TryGetLayerNameFromMenuCommandParameters(out string? layerName, out bool isAvailable))
        {
            // A prompt that yields no accepted name ends the command with LayerNameIsIncorrect,
            // and nothing is sent.
            if (!TryGetLayerNameFromInputManager(
                provider.CadEnvironment,
                parameters.Document.Database,
                out layerName))
            {
                provider.CadEnvironment.InputManager.Print(Strings.LayerNameIsIncorrect);
                return CadTask.CompletedTask;
            }
        }
        else if (!isAvailable)
        {
            // Only the menu path can carry an unavailable layer, because the prompt offers
            // available names only, so only that path gets this check; the warning names the layer
            // and no change is sent.
            _eventPublisher.PublishNotification(
                Strings.UnableToSetUnavailableLayer(layerName),
                NotificationLevel.Warning);
            return CadTask.CompletedTask;
        }

        if (filteredSelection.SomeItemsWereIgnored)
        {
            // Некоторые объекты не удовлетворяют по свойствам для изменения.
            // Такие объекты не попадают в filteredSelection.FilteredViewRepresentations.
            // Сообщаем пользователю об этом.
            _eventPublisher.PublishNotification(
                Strings.UnableToSetLayerOfSomeSelectedObjects,
                NotificationLevel.Warning);
        }

        // Work continues with the remaining representations even after that warning. The builder
        // is sized to their count and turned into a constant list once it is filled.
        ConstantList<ProductInstanceLayerChangedEventArgs>.Builder changedProductInstancesLayerArgs =
            ConstantList.CreateBuilder<ProductInstanceLayerChangedEventArgs>(
                filteredSelection.FilteredViewRepresentations.Count);
        foreach (var viewRepresentation in filteredSelection.FilteredViewRepresentations)
        {
            // Each entry pairs the product instance behind the representation with the view from
            // the command parameters and the chosen layer. For example, two selected instances in
            // view V with layer Walls give two entries, each carrying V and Walls.
            var layerChangedArgs = new ProductInstanceLayerChangedEventArgs(
                viewRepresentation.Id.GetProductInstanceId(),
                parameters.ViewId,
                layerName);
            changedProductInstancesLayerArgs.Add(layerChangedArgs);
        }

        var command = new SetProductInstancesLayerCommand(
            changedProductInstancesLayerArgs.MoveToConstant());
        // All changes go out in one command. The method then returns an already completed task,
        // since nothing here waits for the repository.
        _commandsClient.SendCommand(command);
        return CadTask.CompletedTask;
    }

    /// <summary>
    /// Always reports the command as executable, with an empty error string, whatever parameters
    /// are passed.
    /// </summary>
    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
        out string errorString)
    {
        // ТЗ #583 продуктовые команды должны быть доступны всегда, даже если документ не запущен.
        errorString = string.Empty;
        return true;
    }

    // Строка 'layerName' помечена, как 'может быть null', так как автоматический анализ
    // кода не распознает, что эта строка заполняется корректным значением, если метод
    // вернул true.
    private bool TryGetLayerNameFromMenuCommandParameters(
        [MaybeNullWhen(false)] out string layerName,
        out bool isAvailableLayer)
    {
        // On success, both the chosen layer and its availability flag come from the menu parameter
        // record.
        if (_parametersManager.TryPopParameters(out SetProductInstancesLayerCadCommandParameters? parameters))
        {
            layerName = parameters.ChosenLayer;
            isAvailableLayer = parameters.IsAvailable;
            return true;
        }

        // Without menu parameters, both outputs are reset, and returning false sends the caller to
        // the prompt.
        layerName = null;
        isAvailableLayer = false;
        return false;
    }

    // Строка 'layerName' помечена, как 'может быть null', так как автоматический анализ
    // кода не распознает, что эта строка заполняется корректным значением, если метод
    // вернул true.
    [Localizable(false)]
    private bool TryGetLayerNameFromInputManager(
        CadEnvironment cadEnvironment,
        CadDatabaseCookie cadDatabaseCookie,
        [MaybeNullWhen(false)] out string layerName)
    {
        var openCadObjectService = cadEnvironment.OpenCadObjectService;
        // Only available layer names are offered. The sorter orders them for the prompt, while the
        // later membership check uses the unsorted collection.
        var layersNames = cadDatabaseCookie.GetAvailableLayersNames(openCadObjectService);
        var sortedLayersNames = _layerNamesSorter.Sort(layersNames.AsEnumerable());

        // Each name is wrapped in double quotes and the names are joined by spaces; for example,
        // layers 0 and Walls give "0" "Walls" as the keyword list.
        var keyWords = string.Join(" ", sortedLayersNames.Select(s => $@"""{s}"""));
        // Input is restricted to the listed keywords while empty and zero input are also allowed;
        // any status other than the two accepted below makes the method return false.
        var promptStatus = cadEnvironment.InputManager.TryGetKeyWord(
            Strings.EnterLayerName,
            keyWords,
            TextInputOptions.AllowZero
            | TextInputOptions.AllowEmpty
            | TextInputOptions.RestrictUserInputToSpecificValues,
            out string? result);

        // Значение из списка выбрано через Tab.
        const KeyWordStatus success = KeyWordStatus.CaseInsensitiveSelectedPossibleInputFromList;
        // For example, typing Walls with a Success status is accepted only if layersNames contains
        // exactly that result, while a case-insensitive pick from the list via Tab is accepted as
        // is.
        if (promptStatus == success
            // PromptResultStatus.SelectedPossibleInputFromList нам не подойдет, так как результат
            // состоит из имени слоя в кавычках.
            || promptStatus == KeyWordStatus.Success && layersNames.Contains(result))
        {
            layerName = result;
            return true;
        }

        layerName = null;
        return false;
    }
}
