/*
 * Builds preview drawing data for a list of automatic trace routes and wraps each route in a
 * variant view model that carries its computed length. It then keeps a CAD preview session in step
 * with the selected variant. The constructor runs in a fixed order: build the drawing data, create
 * the variants, select the first one, open the preview session, then refresh. Variants whose
 * drawing data failed to build get no preview index, so selecting one publishes a warning instead.
 * Disposing the view model disposes the preview session.
 */
using Eldeza.CadCommands;
using Eldeza.Notification;
using Eldeza.AutomaticTraceRouting;
using Eldeza.EventBroker;
using Eldeza.TraceRouting.DataCache;
using Eldeza.Interceptors;

using Prisarix.Scaffolding;
using Prisarix.Collections;
using Prisarix.Collections.WriteProtected.Constant.List;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.AutomaticTraceRouting.BasicData;
using Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;
using Eldeza.CadAutomaticTraceRouting.Commands.Resources;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSelectAutomaticTraceVariantViewModel : BaseDisposable, IConcurrentSelectAutomaticTraceVariantViewModel
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IAutomaticTracePreviewSession _tracePreviewSession;
    /// <summary>
    /// Set to the first variant by the constructor and replaced only through the
    /// SelectedTraceVariant setter, so it is never null after construction.
    /// </summary>
    private AutomaticTraceVariantViewModel _selectedTraceVariant;
        
    /// <summary>
    /// Starts as true and is never changed by this class, so it reads as canceled until a caller
    /// sets it to false.
    /// </summary>
    public bool IsSelectionCanceled { get; set; } = true;

    public ConcurrentSelectAutomaticTraceVariantViewModel(
        ConstantList<AutomaticTraceRoute> traceRoutes,
        RouteTraceInfo routeTraceInfo,
        CadCommandEnvironmentProvider commandEnvironmentProvider,
        ProjectDocumentCommandParameters commandParameters,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentAutomaticTraceDrawingDataBuilder traceDrawingDataBuilder,
        IConcurrentAutomaticTracePreviewSessionCreator tracePreviewSessionCreator,
        IConcurrentAutomaticTraceLengthCalculator traceLengthCalculator)
    {
        // The list must be initialized and non-empty, because the constructor takes
        // TraceVariants.First() and that would fail on an empty list.
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceRoutes.IsValidAndNotEmpty, nameof(traceRoutes));
        Guard.ThrowIf.Argument.IsNull(routeTraceInfo, nameof(routeTraceInfo));
        Guard.ThrowIf.Argument.IsNull(commandEnvironmentProvider, nameof(commandEnvironmentProvider));
        Guard.ThrowIf.Argument.IsNull(commandParameters, nameof(commandParameters));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(traceDrawingDataBuilder, nameof(traceDrawingDataBuilder));
        Guard.ThrowIf.Argument.IsNull(tracePreviewSessionCreator, nameof(tracePreviewSessionCreator));
        Guard.ThrowIf.Argument.IsNull(traceLengthCalculator, nameof(traceLengthCalculator));

        _eventPublisher = eventPublisher;

        // Yields one result per route in the same order, and GetTraceVariantViewModels checks that
        // the counts match.
        var drawingDataBuildResults = traceDrawingDataBuilder.BuildDrawingData(traceRoutes);
        TraceVariants = GetTraceVariantViewModels(traceRoutes, routeTraceInfo, drawingDataBuildResults, traceLengthCalculator);
        _selectedTraceVariant = TraceVariants.First();
        
        // The session receives every build result, failed ones included, while preview indices
        // count only successes.
        _tracePreviewSession = tracePreviewSessionCreator.Create(
            commandEnvironmentProvider,
            drawingDataBuildResults,
            commandParameters.Document.Database,
            commandParameters.DwgViewDataEntry);

        // Must run after the session is created, because it may call SetVariantAtIndex on it; it
        // shows the first variant or warns.
        UpdateSelectedTracePreviewOrPublishWarning();
    }

    public ConstantList<AutomaticTraceVariantViewModel> TraceVariants { get; }
    
    public AutomaticTraceVariantViewModel SelectedTraceVariant
    {
        get => _selectedTraceVariant;
        set 
        {
            // Rejecting null keeps the UpdateSelectedTracePreviewOrPublishWarning call below free
            // of null checks.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _selectedTraceVariant = value;

            // Runs on every assignment, even when the same variant is assigned again.
            UpdateSelectedTracePreviewOrPublishWarning();
        }
    }
    
    private static ConstantList<AutomaticTraceVariantViewModel> GetTraceVariantViewModels(
        ConstantList<AutomaticTraceRoute> traceRoutes,
        RouteTraceInfo routeTraceInfo,
        ConstantList<AutomaticTraceDrawingDataBuildResult> drawingDataBuildResults,
        IConcurrentAutomaticTraceLengthCalculator traceLengthCalculator)
    {
        // Routes and build results are paired by position, so differing counts would misalign them
        // or index out of range.
        Guard.ThrowIf.Invariant.Failed(
            traceRoutes.Count == drawingDataBuildResults.Count, 
            $"{nameof(traceRoutes)}.{nameof(traceRoutes.Count)} == {nameof(drawingDataBuildResults)}.{nameof(drawingDataBuildResults.Count)}");
        
        var builder = ConstantList.CreateBuilder<AutomaticTraceVariantViewModel>(traceRoutes.Count);

        // Counts successful build results only. Example: if route 1 of routes 0, 1, 2 fails,
        // routes 0 and 2 get preview indices 0 and 1, and route 1 gets none.
        int previewIndex = 0;
        
        for (int index = 0; index < traceRoutes.Count; index++)
        {
            var traceRoute = traceRoutes[index];
            var drawingDataBuildResult = drawingDataBuildResults[index];
            var traceLength = traceLengthCalculator.CalculateLength(traceRoute);
            
            AutomaticTraceVariantViewModel traceVariant;
            // Filled through ref only on success; this method only uses the boolean result.
            AutomaticTraceDrawingData? drawingData = null;
            if (drawingDataBuildResult.TryGetDrawingData(ref drawingData, out var errorMessage))
            {
                traceVariant = AutomaticTraceVariantViewModel.CreateWithVariantPreviewData(traceRoute, routeTraceInfo, traceLength, previewIndex);

                previewIndex++;
            }
            else
            {
                // The error message is stored so a later selection of this variant can publish it
                // in a warning.
                traceVariant = AutomaticTraceVariantViewModel.CreateWithoutVariantPreviewData(traceRoute, routeTraceInfo, traceLength, errorMessage);
            }

            builder.Add(traceVariant);
        }

        return builder.MoveToConstant();
    }
    
    private void UpdateSelectedTracePreviewOrPublishWarning()
    {
        // Preview indices exist only for variants whose drawing data was built, so any other
        // variant yields an error message.
        if (SelectedTraceVariant.TryGetVariantPreviewDataIndex(out int previewDataIndex, out string errorMessage))
        {
            _tracePreviewSession.SetVariantAtIndex(previewDataIndex);
        }
        else
        {
            _eventPublisher.PublishNotification(Strings.TracePreviewIsUnavailable(errorMessage), NotificationLevel.Warning);
        }
    }

    protected override void FreeManagedResources()
        => _tracePreviewSession.Dispose();
}
