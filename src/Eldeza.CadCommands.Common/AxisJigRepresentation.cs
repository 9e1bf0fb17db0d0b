/*
 * Holds the shared state for an axis preview and hands drawing to subclasses. Callers fill the
 * mutable AxisPoints list. The CAD view calls SubWorldDraw, which checks its argument and passes
 * the draw context to the subclass's DrawRepresentation.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadCommands.Common;

public abstract class AxisJigRepresentation : ITemporaryViewRepresentation
{
    protected AxisJigRepresentation(
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
        TraceSegmentInterpolation traceSegmentInterpolation)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));
        DwgViewDataEntry = dwgViewDataEntry;
        TraceSegmentInterpolation = traceSegmentInterpolation;
    }

    public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

    /// <summary>
    /// Callers own this list and change it while the jig runs. Subclasses only read it during each
    /// redraw.
    /// </summary>
    public List<Position3D> AxisPoints { get; } = new List<Position3D>();

    public TraceSegmentInterpolation TraceSegmentInterpolation { get; }

    /// <summary>
    /// The entity controller argument is not used here. Only worldDraw reaches the subclass.
    /// </summary>
    public void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
        DrawRepresentation(worldDraw);
    }

    protected abstract void DrawRepresentation(IGiWorldDraw worldDraw);
}
