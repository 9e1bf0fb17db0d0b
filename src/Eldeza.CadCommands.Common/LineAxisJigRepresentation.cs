/*
 * Previews a straight trace segment while points are being picked: the base class is given linear
 * interpolation, and the draw override turns the collected axis points into a single straight
 * polyline once two exist.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadCommands.Common;

public sealed class LineAxisJigRepresentation : AxisJigRepresentation
{
    public LineAxisJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry, TraceSegmentInterpolation.Linear)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));
    }

    protected override void DrawRepresentation(IGiWorldDraw worldDraw)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

        // Only exactly two points are drawn as a straight segment; any other count draws nothing.
        if (AxisPoints.Count == 2)
        {
            var geometry = worldDraw.Geometry();
            // AxisPoints holds exactly two points here, so the polyline is one segment from the
            // first point to the second, with Vector3.ZAxis passed as its normal.
            geometry.Polyline(AxisPoints, Vector3.ZAxis);
        }
    }
}
