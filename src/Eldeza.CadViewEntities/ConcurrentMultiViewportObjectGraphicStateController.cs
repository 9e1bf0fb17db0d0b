/*
 * Tracks which level of graphic detail an object should use across CAD viewports and clip
 * reference viewports. All state lives in one immutable controller held in a single field. Every
 * change builds a new controller from the current one and swaps it in through
 * SpinInterlocked.CompareExchange. Target visibility and precision come from the two viewport
 * collectors. The object counts as visible if any viewport contains it, and the precision is the
 * lowest by CompareTo among containing viewports, passed through SelectPrecisionFromExistingSet.
 * Queries read the field once and work on that snapshot.
 */
using System.Collections.Immutable;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Common.Guard;
using PrecisionRange = Eldeza.MeshDecimation.PrecisionRange;

namespace Eldeza.CadViewEntities;

internal sealed class ConcurrentMultiViewportObjectGraphicStateController : IConcurrentObjectGraphicStateController
{
    private readonly IConcurrentReadOnlyViewportsInformationCollector<nuint> _cadViewportInformationCollector;
    private readonly IConcurrentReadOnlyViewportsInformationCollector<ClipReferenceViewportKey>
        _clipReferenceViewportInformationCollector;
    /// <summary>
    /// Not readonly because the compare-exchange updates replace it wholesale; readers may see any
    /// fully built controller, never a partial one.
    /// </summary>
    private IImmutableObjectGraphicDetailsController _objectGraphicDetailsController;

    public ConcurrentMultiViewportObjectGraphicStateController(
        IConcurrentReadOnlyViewportsInformationCollector<nuint> cadViewportInformationCollector,
        IConcurrentReadOnlyViewportsInformationCollector<ClipReferenceViewportKey>
            clipReferenceViewportInformationCollector,
        IImmutableObjectGraphicDetailsController objectGraphicDetailsController)
    {
        Guard.ThrowIf.Argument.IsNull(objectGraphicDetailsController);
        Guard.ThrowIf.Argument.IsNull(cadViewportInformationCollector);
        Guard.ThrowIf.Argument.IsNull(clipReferenceViewportInformationCollector);

        _cadViewportInformationCollector = cadViewportInformationCollector;
        _clipReferenceViewportInformationCollector = clipReferenceViewportInformationCollector;
        _objectGraphicDetailsController = objectGraphicDetailsController;
    }

    public void Reset()
    {
        // The new value is computed from the value being replaced, retrying on contention so a
        // concurrent update is not lost.
        SpinInterlocked.CompareExchange(ref _objectGraphicDetailsController,
            static (val, _) => val.Reset(),
            this);
    }
    
    /// <summary>
    /// New detail levels are applied first, and the target is then computed against that new
    /// controller. The thresholds change and the detail level update therefore land in a single
    /// swap.
    /// </summary>
    public void Configure(GraphicThresholdsCollector graphicThresholdsCollector, IReadOnlySet<InstanceId> instancesWithGraphics)
    {
        Guard.ThrowIf.Argument.IsNull(instancesWithGraphics);
        Guard.ThrowIf.Argument.IsNull(graphicThresholdsCollector);

        SpinInterlocked.CompareExchange(ref _objectGraphicDetailsController,
            static (val, ctx) =>
            {
                var graphicDetailsController = val.WithNewGraphicDetailLevels(ctx.Item2, ctx.Item3);

                var (precision, isVisible) = ctx.Item1.GetPrecisionAndVisibility(graphicDetailsController);
                return graphicDetailsController.UpdateDetailLevel(precision, isVisible);
            },
            (this, graphicThresholdsCollector, instancesWithGraphics));
    }
    
    public void UpdateDetailLevel()
    {
        // Viewport data is re-read on each attempt, so a retried exchange uses current viewport
        // information.
        SpinInterlocked.CompareExchange(ref _objectGraphicDetailsController,
            static (val, ctx) =>
            {
                var (precision, isVisible) = ctx.GetPrecisionAndVisibility(val);
                return val.UpdateDetailLevel(precision, isVisible);
            },
            this);
    }
    
    public PrecisionRange GetPrecision()
    {
        // Reports the precision that was last drawn, which can differ from the target computed
        // from the viewports.
        return _objectGraphicDetailsController.GetLastDrawnPrecision();
    }
    
    public (int, bool) GetInformationAboutTargetState()
    {
        // The field is read once so that the target and the comparison use the same controller,
        // even if another thread swaps it in between.
        var controller = _objectGraphicDetailsController;
        var (precision, isVisible) = GetPrecisionAndVisibility(controller);
        
        // The int is whatever CompareTargetAndCurrentDetailLevel reports for the target against
        // the current detail level; it is returned alongside visibility.
        return (controller.CompareTargetAndCurrentDetailLevel(precision, isVisible), isVisible);
    }
    
    private (PrecisionRange Precision, bool IsVisible) GetPrecisionAndVisibility(
        IImmutableObjectGraphicDetailsController controller)
    {
        var (isVisibleInCadViewport, cadViewportPrecision) = GetVisiblePrecision(controller,
            _cadViewportInformationCollector.ViewportInformations);
        var (isVisibleInClipReferenceViewport, clipReferenceViewportPrecision) = GetVisiblePrecision(controller,
            _clipReferenceViewportInformationCollector.ViewportInformations);
        var isVisible = isVisibleInCadViewport || isVisibleInClipReferenceViewport;
        // The lower value by CompareTo wins, and a tie takes the CAD viewport value. If neither
        // collector has a containing viewport, both values are MaxRange, so the result is too.
        var maxPrecision = cadViewportPrecision.CompareTo(clipReferenceViewportPrecision) <= 0
            ? cadViewportPrecision
            : clipReferenceViewportPrecision;

        return (controller.SelectPrecisionFromExistingSet(maxPrecision), isVisible);
    }
    
    private static (bool IsVisible, PrecisionRange Precision) GetVisiblePrecision<TKey>(
        IImmutableObjectGraphicDetailsController controller,
        ImmutableDictionary<TKey, ViewportInformation> viewportInformations)
    {
        var isVisible = false;
        var precision = PrecisionRange.MaxRange;

        // Only viewports whose frustum culling result contains the object count. For example,
        // containing viewports with precisions A and B, where A compares below B, give (true, A).
        // An empty dictionary, or one where nothing contains the object, gives (false, MaxRange).
        foreach (var (_, viewportInformation) in viewportInformations)
        {
            if (controller.IsObjectInViewport(viewportInformation.FrustumCullingResult))
            {
                isVisible = true;
                
                if (precision.CompareTo(viewportInformation.Precision) > 0)
                {
                    precision = viewportInformation.Precision;
                }
            }
        }
        
        return (isVisible, precision);
    }
}
