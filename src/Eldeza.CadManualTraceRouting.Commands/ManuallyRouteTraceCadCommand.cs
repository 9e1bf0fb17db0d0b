/*
 * Runs an interactive CAD command that lets the user draw a trace segment by segment in a drawing
 * view, sending each placed segment to a repository command client. InvokeAsync gathers the trace
 * systems and construction candidates for the view, builds a routing view model, shows a non-modal
 * settings window over it, and then repeats TryRouteTraceAsync until the user declines to pick a
 * start point. Each run picks a start point, then uses a TraceRoutingJig to drag end points; each
 * accepted end point either closes the trace onto an end connection or inserts the next segment,
 * whose connection becomes the next start. The view model and its InformationToRouteTraceProvider
 * carry the previous and end connection points between these steps, and _targetReactor is reset
 * before each pick so the target read afterwards belongs to that pick. Checked repository results
 * are either reported as warning notifications through TryGetCommandData or replaced by a fallback
 * such as an empty candidate set.
 */
using System.Windows;

namespace Eldeza.CadManualTraceRouting.Commands;

using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;
using Eldeza.CadManualTraceRouting.Commands.Views;
using Prisarix.CadInterop.Services;
using Prisarix.CadInterop.Jiging;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Common.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Commands;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Tasks;
using Eldeza.RepositoryCommands.Client;
using Eldeza.CadCommands.Utils;
using Eldeza.TraceRouting.Controls;
using Eldeza.TraceRouting.PointFixation;
using Eldeza.CadTraceRouting.Common;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.CadTraceRouting.Common.MonitorInputPoint;
using Eldeza.EventBroker;
using Eldeza.Container;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Constructions.Commands;
using Eldeza.Core;
using Eldeza.Core.Wpf;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Notification;
using Eldeza.TraceRouting.DataCache;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.ModelsRepository.DataCache.ProductViews;

[ProjectDocumentCadCommand("ELDEZA_COMMON", "ELDEZA_ADDTRACE", typeof(ManuallyRouteTraceCommandDescriptionProvider), ModalCadCommandType.Live)]
internal sealed partial class ManuallyRouteTraceCadCommand : IProjectDocumentCommand
{
    /// <summary>
    /// Parent lifetime; each InvokeAsync call derives its own child lifetime from it, which is
    /// disposed when that call ends.
    /// </summary>
    private readonly IAsyncLifetime _lifetime;
    private readonly IConcurrentRootWindowHandleProvider _handleProvider;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IModalWindowService _modalWindowService;
    /// <summary>
    /// Tracks the object targeted at the picked point; it is reset before each point pick and read
    /// right after, so the target used for a connection point belongs to that pick.
    /// </summary>
    private readonly IConcurrentObjectTargetReactor _targetReactor;
    /// <summary>
    /// Builds, once per invocation, the selector the jig uses for joint elements, bound to that
    /// invocation's lifetime and view model.
    /// </summary>
    private readonly IFactory<IConcurrentManualTraceRoutingViewModel, IJointElementForJigSelector> _jointElementForJigSelectorFactory;
    private readonly IConcurrentTemporaryViewRepresentationMediatorFactory _viewRepresentationMediatorFactory;
    private readonly INonModalWindowService _nonModalWindowService;
    private readonly IConcurrentModelProjectDocumentCommandExecutionValidator _validator;
    private readonly IConcurrentRouteTraceInfoCreator _routeTraceInfoCreator;
    private readonly IConcurrentManualTraceRoutingViewModelFactory _traceRoutingViewModelFactory;

    /// <summary>
    /// Every dependency is checked for null before any field is set, so a missing dependency fails
    /// here rather than during an interactive session.
    /// </summary>
    public ManuallyRouteTraceCadCommand(
        IAsyncLifetime lifetime,
        IConcurrentRootWindowHandleProvider handleProvider,
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentEventPublisher eventPublisher,
        IModalWindowService modalWindowService,
        IFactory<IConcurrentManualTraceRoutingViewModel, IJointElementForJigSelector> jointElementForJigSelectorFactory,
        IConcurrentObjectTargetReactor targetReactor, IConcurrentTemporaryViewRepresentationMediatorFactory viewRepresentationMediatorFactory,
        INonModalWindowService nonModalWindowService,
        IConcurrentModelProjectDocumentCommandExecutionValidator validator,
        IConcurrentRouteTraceInfoCreator routeTraceInfoCreator, IConcurrentManualTraceRoutingViewModelFactory traceRoutingViewModelFactory)
    {
        Guard.ThrowIf.Argument.IsNull(validator);
        Guard.ThrowIf.Argument.IsNull(nonModalWindowService);
        Guard.ThrowIf.Argument.IsNull(jointElementForJigSelectorFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(handleProvider);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(targetReactor);
        Guard.ThrowIf.Argument.IsNull(viewRepresentationMediatorFactory);
        Guard.ThrowIf.Argument.IsNull(routeTraceInfoCreator);
        Guard.ThrowIf.Argument.IsNull(traceRoutingViewModelFactory);

        _lifetime = lifetime;
        _handleProvider = handleProvider;
        _commandsClient = commandsClient;
        _eventPublisher = eventPublisher;
        _modalWindowService = modalWindowService;
        _jointElementForJigSelectorFactory = jointElementForJigSelectorFactory;
        _targetReactor = targetReactor;
        _viewRepresentationMediatorFactory = viewRepresentationMediatorFactory;
        _nonModalWindowService = nonModalWindowService;
        _validator = validator;
        _routeTraceInfoCreator = routeTraceInfoCreator;
        _traceRoutingViewModelFactory = traceRoutingViewModelFactory;
    }

    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string? errorString)
    {
        // Availability is decided entirely by the injected validator, which also supplies the
        // error text.
        return _validator.CanExecute(canExecuteParameters, out errorString);
    }

    public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
    {
        Guard.ThrowIf.Argument.IsNull(provider);
        Guard.ThrowIf.Argument.IsNull(parameters);
        // The per-run lifetime is handed to the view model and selector factories and disposed by
        // the await using block on every exit path, including the early warnings and exceptions.
        var localLifetime = _lifetime.CreateAsyncLifetime();
        await using (localLifetime.ConfigureAwait(continueOnCapturedContext: true))
        {
            var traceRouteInfo = await _routeTraceInfoCreator.CreateAsync(new ProductId(parameters.ProductDataEntry.Id), parameters.ViewId);
            // With no trace systems there is nothing to route, so the command only warns and ends.
            if (traceRouteInfo.TraceSystemsInfo.TraceSystems.Count == 0)
            {
                _eventPublisher.PublishNotification(Resources.Strings.NoSystemToRouteTraceFound, NotificationLevel.Warning);
            }
            else
            {
                // Candidates are fetched before the view model is built because the factory takes
                // them as input.
                var constructionCandidates = await SelectConstructionCandidatesAsync(parameters.ViewId);
                var traceRoutingViewModel
                    = _traceRoutingViewModelFactory.Create(localLifetime, provider, parameters, traceRouteInfo, constructionCandidates);
                // Without any trace products the command warns and ends before any window or jig
                // is created.
                if (!traceRoutingViewModel.HasAnyTraceProducts)
                {
                    _eventPublisher.PublishNotification(Resources.Strings.NoMatchingComponentsToRouteTraceFound, NotificationLevel.Warning);
                }
                else
                {
                    var jointElementForJigSelector = _jointElementForJigSelectorFactory.Create(localLifetime, traceRoutingViewModel);
                    // The settings window stays open for the whole routing session; the finally
                    // block closes it whether the loop ends normally or by exception.
                    var closeSettingsWindow = ShowSettingsWindow(traceRoutingViewModel);
                    try
                    {
                        // TryRouteTraceAsync returns true to start another trace from a fresh
                        // start point and false when the user declines to pick one, so the empty
                        // body just repeats until then.
                        while (await TryRouteTraceAsync(parameters, provider, traceRoutingViewModel, jointElementForJigSelector))
                        {
                        }
                    }
                    finally
                    {
                        closeSettingsWindow();
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Shows the settings window and gives the way to close it. The window is made in this method, not in
    /// <see cref="InvokeAsync"/>, so that the command's own state names no WPF type and its paths that open
    /// no window run where WPF does not load.
    /// </summary>
    private Action ShowSettingsWindow(IConcurrentManualTraceRoutingViewModel traceRoutingViewModel)
    {
        var window = new ManualTraceRoutingSettingsWindow(traceRoutingViewModel, _handleProvider);
        try
        {
            _nonModalWindowService.ShowOnOwner(window);
        }
        catch
        {
            // Closing here keeps a window that failed to show from being left behind; the original
            // exception is then rethrown.
            window.Close();
            throw;
        }

        // The method group becomes the Action the caller invokes in its finally block.
        return window.Close;
    }

    private async CadTask<ViewCurrentConstructionCandidates> SelectConstructionCandidatesAsync(ViewId viewIdToTraceInsert)
    {
        var candidatesCommandResult = await _commandsClient.ExecuteCommandAsync(
                new SelectViewCurrentConstructionCandidatesCommand(viewIdToTraceInsert))
            .ContinueOnCadThread();
        // A failed command yields ViewCurrentConstructionCandidates.Empty instead of an error,
        // with no notification to the user.
        return candidatesCommandResult.TryGetOutput(out var candidates) ? candidates : ViewCurrentConstructionCandidates.Empty;
    }

    /// <summary>
    /// Routes one trace: picks a start point, then drags end points in a loop, inserting a segment
    /// per accepted point until the user cancels the drag or the trace is closed onto an end
    /// connection. Returns false only when the start point pick is declined, which ends the
    /// command; every other exit returns true, so InvokeAsync asks for a new start point.
    /// </summary>
    private async CadTask<bool> TryRouteTraceAsync(
        ProjectDocumentCommandParameters parameters, CadCommandEnvironmentProvider provider,
        IConcurrentManualTraceRoutingViewModel traceRoutingViewModel,
        IJointElementForJigSelector jointElementForJigSelector)
    {
        // Cleared before the start pick so GetTarget below reports the target of this start point;
        // IsRouting stays false while the user is choosing it.
        _targetReactor.Reset();
        traceRoutingViewModel.IsRouting = false;
        // The DWG scale of the view, or a default, is passed to the point input as a double.
        var scale = parameters.DwgViewDataEntry.GetDwgScaleOrDefault();
        var cadEnvironment = provider.CadEnvironment;
        var inputManager = cadEnvironment.InputManager;
        if (!inputManager.TryGetPoint(parameters.Document, (double)scale, Resources.Strings.SelectStartPoint, out var startPosition, out _))
        {
            return false;
        }
        // Checked after the pick because the product is chosen in the non-modal settings window
        // and can be unset here; returning true asks for a start point again.
        if (traceRoutingViewModel.SelectedProduct?.TraceProduct is null)
        {
            _eventPublisher.PublishNotification(Resources.Strings.NoConstructiveSelected, NotificationLevel.Warning);
            return true;
        }
        traceRoutingViewModel.IsRouting = true;
        // The fixation base point depends on the selected construction, so it is refreshed before
        // the start position is adjusted by the selected point fixation.
        var constructionBasePoint = await GetSelectedConstructionFixationBasePointAsync(traceRoutingViewModel);
        traceRoutingViewModel.UpdatePointFixationsBasePoint(constructionBasePoint);
        var pointFixation = traceRoutingViewModel.SelectedPointFixation;
        startPosition = pointFixation.Fix(startPosition);
        var informationToRouteTraceProvider = traceRoutingViewModel.InformationToRouteTraceProvider;
        // Reset clears connection data left from the previous trace before the new start
        // connection is recorded.
        informationToRouteTraceProvider.Reset();
        await informationToRouteTraceProvider
            .SetPreviousTraceConnectionPointAsync(_targetReactor.GetTarget(provider.CadEnvironment), startPosition);
        // Cancel in the system and construction question abandons this trace and returns to the
        // start point pick; Yes or No carry on.
        if (await AskToChooseSystemAndConstructionIfNeededAsync(
                traceRoutingViewModel, informationToRouteTraceProvider.GetPreviousTraceConnectionPoint()))
        {
            return true;
        }
        // The jig is disposed when this method returns, whichever exit is taken.
        using var jig = new TraceRoutingJig(provider.CadEnvironment, parameters, _viewRepresentationMediatorFactory);
        // inputStartPosition is the start handed to the jig; it advances to the center of each
        // inserted connection so segments chain, and stays unchanged when an insertion fails so
        // the same start is dragged again.
        var inputStartPosition = startPosition;
        while (true)
        {
            _targetReactor.Reset();
            // The jig writes startPosition back along with the end position, the axis reference
            // position and a radius, so the start used below can differ from inputStartPosition.
            var dragResult = jig.AcquireEndPoint(
                provider, parameters.Document, traceRoutingViewModel, jointElementForJigSelector, inputStartPosition,
                out startPosition, out var endPosition, out var axisReferencePosition, out var radius);
            // Cancelling the drag ends this trace with true, so the outer loop asks for a new
            // start point; NoChange below just repeats the drag.
            if (dragResult.DragStatus is DragStatus.Cancel)
            {
                return true;
            }
            if (dragResult.DragStatus is DragStatus.NoChange)
            {
                continue;
            }
            if (traceRoutingViewModel.SelectedProduct?.TraceProduct is null)
            {
                _eventPublisher.PublishNotification(Resources.Strings.NoConstructiveSelected, NotificationLevel.Warning);
                continue;
            }
            // A zero-length segment, where both points match within Meter.Epsilon, is ignored and
            // the drag repeats.
            if (startPosition.Equals(endPosition, Meter.Epsilon))
            {
                continue;
            }
            // The end connection is recorded from the current target and a position derived from
            // start, end and radius, together with the axis reference position.
            await informationToRouteTraceProvider
                .SetEndTraceConnectionPointAsync(
                    _targetReactor.GetTarget(provider.CadEnvironment),
                    GetEndConnectionPosition(startPosition, endPosition, radius), axisReferencePosition);
            // Here Cancel discards only this end point and the drag repeats from the same start.
            if (await AskToChooseSystemAndConstructionIfNeededAsync(
                    traceRoutingViewModel, informationToRouteTraceProvider.GetEndTraceConnectionPoint()))
            {
                continue;
            }
            {
                // When joint elements are in use, one of the top-priority products must be chosen,
                // by dialog if several remain; failing or declining that skips this end point.
                // With none in use, the whitelist is built from a null id.
                var usedElementProducts = traceRoutingViewModel.GetUsedJointElementProducts();
                ModelId? topPriorityJointElementModelId = null;
                if (!usedElementProducts.IsEmpty
                    && !TrySelectTopPriorityJointElement(usedElementProducts, traceRoutingViewModel.JointElementsSelectionProfilesViewModel.ProductsByPriorityComparer,
                            out topPriorityJointElementModelId))
                {
                    continue;
                }
                var jointElementProductsWhitelist = CreateJointElementProductsWhitelist(topPriorityJointElementModelId);
                var traceAxis = new TraceAxisPlacement(startPosition, endPosition, informationToRouteTraceProvider.GetTraceAxisKind(), radius);
                var endTraceConnection = informationToRouteTraceProvider.GetEndTraceConnectionPoint();
                // If an end connection exists, closing onto it is tried first and success ends
                // this trace; if closing fails, the segment is inserted below as an ordinary next
                // segment.
                if (endTraceConnection is not null
                    && await CloseTraceRouteAsync(
                        parameters, traceRoutingViewModel, informationToRouteTraceProvider, traceAxis, endTraceConnection, jointElementProductsWhitelist))
                {
                    return true;
                }
                // The new segment starts at the previous connection point and follows traceAxis,
                // using the whitelist and the selected system and construction.
                var commandResult = await _commandsClient.ExecuteCommandAsync(
                        new InsertNextTraceSegmentCommand(
                            parameters.ProductId, parameters.ViewId, jointElementProductsWhitelist,
                            informationToRouteTraceProvider.GetPreviousTraceConnectionPoint(), informationToRouteTraceProvider.GetTraceIdToInsert(),
                            traceAxis, traceRoutingViewModel.GetSelectedSystemAndConstruction())).ContinueOnCadThread();
                // On failure the error has already been shown as a warning and the loop drags
                // again from the unchanged start.
                if (TryGetCommandData(commandResult, out var insertedTraceSegmentData))
                {
                    // The inserted connection becomes the previous connection point, so the next
                    // segment attaches to it.
                    UpdateTraceRouteSettings(traceRoutingViewModel, insertedTraceSegmentData.InsertedTraceConnection);
                    inputStartPosition = insertedTraceSegmentData.InsertedTraceConnection.Center;
                }
            }
        }
    }

    /// <summary>
    /// Tries to end the trace at endTraceConnection. The repository is first asked how the closing
    /// segment can connect; if it cannot connect directly, a joint element must be chosen among the
    /// returned ids, limited to products checked in the view model and narrowed by priority.
    /// Returns false when the query fails, no joint element fits or none is chosen, which lets the
    /// caller insert an ordinary segment instead.
    /// </summary>
    private async CadTask<bool> CloseTraceRouteAsync(
        ProjectDocumentCommandParameters parameters,
        IConcurrentManualTraceRoutingViewModel traceRoutingViewModel,
        IInformationToRouteTraceProvider informationToRouteTraceProvider,
        TraceAxisPlacement traceAxis, TraceConnectionPointParameters endTraceConnection,
        JointElementProductsWhitelist jointElementProductsWhitelist)
    {
        var closingTraceSegmentConnectionsDataResult = await _commandsClient.ExecuteCommandAsync(
            new GetClosingTraceSegmentConnectionsCommand(
                informationToRouteTraceProvider.GetTraceIdToInsert(), traceAxis,
                informationToRouteTraceProvider.GetPreviousTraceConnectionPoint(), endTraceConnection,
                jointElementProductsWhitelist)).ContinueOnCadThread();
        if (!TryGetCommandData(closingTraceSegmentConnectionsDataResult, out var closingTraceSegmentConnectionsData))
        {
            return false;
        }
        ModelId? endJointElementId = null;
        if (!closingTraceSegmentConnectionsData.CanConnectDirectly)
        {
            var closingJointElementIds = closingTraceSegmentConnectionsData.JointElementIds;
            // An empty id list means no joint element can close the route, which is reported as a
            // warning.
            if (closingJointElementIds.IsEmpty)
            {
                _eventPublisher.PublishNotification(Resources.Strings.NoJointElementToCloseTraceRoute, NotificationLevel.Warning);
                return false;
            }
            // Example: returned ids A and B with only B and C checked leaves just B as input to
            // the priority selection.
            var closingJointElementProducts = traceRoutingViewModel
                .AvailableJointElementsViewModel.GetCheckedProducts()
                .Where(product => closingJointElementIds.Contains(product.ProductId.ModelId))
                .ToConstantList();
            if (!TrySelectTopPriorityJointElement(
                    closingJointElementProducts, traceRoutingViewModel.JointElementsSelectionProfilesViewModel.ProductsByPriorityComparer,
                    out endJointElementId))
            {
                return false;
            }
        }
        // endJointElementId stays null when the segment can connect directly.
        return await TryInsertClosingSegmentAsync(
            parameters, traceRoutingViewModel, informationToRouteTraceProvider, traceAxis, endTraceConnection, jointElementProductsWhitelist,
            endJointElementId);
    }

    /// <summary>
    /// Returns true only when the closing insertion command succeeds; its output carries no data,
    /// and a failure is shown as a warning.
    /// </summary>
    private async CadTask<bool> TryInsertClosingSegmentAsync(
        ProjectDocumentCommandParameters parameters,
        IConcurrentManualTraceRoutingViewModel traceRoutingViewModel,
        IInformationToRouteTraceProvider informationToRouteTraceProvider, TraceAxisPlacement traceAxis,
        TraceConnectionPointParameters endTraceConnection, JointElementProductsWhitelist jointElementProductsWhitelist, ModelId? endJointElementId)
    {
        var commandResult = await _commandsClient.ExecuteCommandAsync(
                new InsertClosingTraceSegmentCommand(
                    parameters.ProductId, parameters.ViewId, jointElementProductsWhitelist,
                    informationToRouteTraceProvider.GetPreviousTraceConnectionPoint(), endTraceConnection,
                    informationToRouteTraceProvider.GetTraceIdToInsert(), traceAxis, traceRoutingViewModel.GetSelectedSystemAndConstruction(),
                    endJointElementId)).ContinueOnCadThread();
        return TryGetCommandData(commandResult, out EmptyOutput? _);
    }

    /// <summary>
    /// Reads the output of a fallible command; on an error it publishes that error as a warning
    /// notification and returns false, with data possibly null.
    /// </summary>
    private bool TryGetCommandData<T>(ICommandResult<IFallibleCommandOutput<T>> commandResult, [MaybeNullWhen(false)] out T data)
    {
        return commandResult.TryGetAndHandleCommandOutput(error => _eventPublisher.PublishNotification(error, NotificationLevel.Warning), out data);
    }

    /// <summary>
    /// Resolves a list to one joint element: empty fails, a single entry is taken without asking,
    /// and several open a modal dialog where cancelling or leaving nothing selected fails.
    /// </summary>
    private bool TrySelectJointElement(
        ConstantList<TraceRoutingNamedProduct> jointElementProducts,
        [NotNullWhen(true)] out ModelId? jointElementModelId)
    {
        jointElementModelId = null;
        if (jointElementProducts.Count == 0)
        {
            return false;
        }
        if (jointElementProducts.Count == 1)
        {
            jointElementModelId = jointElementProducts[0].ProductId.ModelId;
            return true;
        }
        var vm = new SelectJointElementViewModel(jointElementProducts);
        var window = new SelectJointElementWindow(vm);
        // Any dialog result other than true counts as a refusal.
        if (_modalWindowService.ShowDialogOnOwner(window) != true)
        {
            return false;
        }
        var usedJointElementViewModel = vm.SelectedJointElement;
        if (usedJointElementViewModel is null)
        {
            return false;
        }
        jointElementModelId = usedJointElementViewModel.JointElementModelId;
        return true;
    }

    /// <summary>
    /// Narrows the list to its top-priority products with the profile comparer first, so the dialog
    /// only appears when more than one product remains after narrowing.
    /// </summary>
    private bool TrySelectTopPriorityJointElement(
        ConstantList<TraceRoutingNamedProduct> jointElementProducts, JointElementProductsByProfileRulePriorityComparer productsByPriorityComparer,
        [NotNullWhen(true)] out ModelId? jointElementModelId)
    {
        var topPriorityJointElementProducts = TopPriorityJointElementProductsSelector.Select(
            jointElementProducts, productsByPriorityComparer);
        return TrySelectJointElement(topPriorityJointElementProducts, out jointElementModelId);
    }

    private static JointElementProductsWhitelist CreateJointElementProductsWhitelist(ModelId? jointElementId)
    {
        // A null id gives a whitelist built from an empty set; otherwise the set holds just that
        // id.
        return jointElementId.HasValue ? JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet.Create(jointElementId.Value)) : JointElementProductsWhitelist.CreateAllowingGiven(ConstantSet<ModelId>.Empty);
    }
    
    /// <summary>
    /// Compares the system and construction of the trace at a connection point with the current
    /// selection and asks the user if they differ. Yes switches to the trace's settings and rebases
    /// point fixations; No keeps the current ones. Returns true only for Cancel, which callers
    /// treat as abandoning the current point.
    /// </summary>
    private async CadTask<bool> AskToChooseSystemAndConstructionIfNeededAsync(
        IConcurrentManualTraceRoutingViewModel traceRoutingViewModel,
        TraceConnectionPointParameters? connectionPointParameters)
    {
        // No question is needed when the connection point is not on an existing trace.
        if (connectionPointParameters?.ConnectionForJointElement?.TraceId is not ProductInstanceId traceId)
        {
            return false;
        }
        var selectedTraceSettingsCommandResult = await _commandsClient.ExecuteCommandAsync(new GetTraceSettingsCommand(traceId))
            .ContinueOnCadThread();
        // If the trace settings cannot be read, routing continues with the current selection and
        // no warning.
        if (!selectedTraceSettingsCommandResult.TryGetOutput(out var traceSettings))
        {
            return false;
        }
        var systemAndConstructionFromSelectedTrace = traceSettings.SystemAndConstruction;
        var currentSystemAndConstruction = traceRoutingViewModel.GetSelectedSystemAndConstruction();
        if (currentSystemAndConstruction.Equals(systemAndConstructionFromSelectedTrace))
        {
            return false;
        }
        var messageBoxResult = _modalWindowService.ShowMessageBox(
            Resources.Strings.ChangeRoutingSystemAndConstructionQuestion,
            Resources.Strings.SystemAndConstructionDontMatch,
            MessageBoxButton.YesNoCancel,
            MessageBoxImage.None,
            MessageBoxResult.None,
            owner: null);
        if (messageBoxResult is MessageBoxResult.Yes)
        {
            traceRoutingViewModel.SetSelectedSystemAndConstruction(systemAndConstructionFromSelectedTrace);
            // The new construction can have another fixation base point; fixations are rebased
            // while positions already set are kept.
            var constructionBasePoint = await GetSelectedConstructionFixationBasePointAsync(traceRoutingViewModel);
            traceRoutingViewModel.ChangePointFixationsBasePointKeepingFixedPositions(constructionBasePoint);
        }
        return messageBoxResult is MessageBoxResult.Cancel;
    }

    /// <summary>
    /// The base point comes from the construction of the currently selected system and
    /// construction, so it must be read again after that selection changes.
    /// </summary>
    private CadTask<Position3D> GetSelectedConstructionFixationBasePointAsync(IConcurrentManualTraceRoutingViewModel traceRoutingViewModel)
    {
        var systemAndConstruction = traceRoutingViewModel.GetSelectedSystemAndConstruction();
        return _commandsClient.GetPointFixationBasePoint(systemAndConstruction.ConstructionId);
    }
    
    /// <summary>
    /// Chains the next segment onto the inserted connection and, when an end trace position is
    /// available, updates point fixation values from it; otherwise they are left as they were.
    /// </summary>
    private static void UpdateTraceRouteSettings(IConcurrentManualTraceRoutingViewModel traceRoutingViewModel, TraceConnectionPointParameters insertedTraceConnection)
    {
        var informationToRouteTraceProvider = traceRoutingViewModel.InformationToRouteTraceProvider;
        informationToRouteTraceProvider.SetPreviousTraceConnectionPoint(insertedTraceConnection);
        if (!informationToRouteTraceProvider.TryGetEndTracePosition(out var endTracePosition))
        {
            return;
        }
        traceRoutingViewModel.UpdatePointFixationsValues(endTracePosition);
    }
}
