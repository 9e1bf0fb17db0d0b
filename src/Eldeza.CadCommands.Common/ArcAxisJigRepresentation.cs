/*
 * Draws a live arc preview through the last axis points while a circular-arc axis is being placed.
 * It is built on the shared axis jig base with circular-arc interpolation, and its drawing takes
 * three points from the end of AxisPoints.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.CadViewEntities;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadCommands.Common;

public sealed class ArcAxisJigRepresentation : AxisJigRepresentation
{
    public ArcAxisJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry, TraceSegmentInterpolation.CircularArc)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));
    }

    protected override void DrawRepresentation(IGiWorldDraw worldDraw)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

        // Fewer than two points leave nothing to draw. This check also keeps the index-from-end
        // reads below in range.
        if (AxisPoints.Count < 2)
        {
            return;
        }

        var geometry = worldDraw.Geometry();

        // With an odd count such as 3, the arc runs through points 0, 1 and 2. With an even count,
        // the start and the middle are both the second-to-last point.
        var startPoint = AxisPoints.Count % 2 == 0 ? AxisPoints[^2] : AxisPoints[^3];
        var midPoint = AxisPoints[^2];
        var endPoint = AxisPoints[^1];
        geometry.CircularArc(startPoint, midPoint, endPoint, ArcType.Simple);
    }
}
