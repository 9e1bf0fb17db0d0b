/*
 * Draws the preview for a straight trace axis. It draws the axis itself as a polyline when exactly
 * two points exist. It also draws any joint element polylines from the trace base class in one
 * fixed color.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.CadCommands.Common;

public sealed class LineTraceAxisJigRepresentation : TraceAxisJigRepresentation
{
    /// <summary>
    /// This is a fixed RGB color set by value, applied only to the joint element lines.
    /// </summary>
    private static readonly Color JointElementColor = new(208, 156, 26, ColorMode.ByColor);

    public LineTraceAxisJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry)
        : base(dwgViewDataEntry, TraceSegmentInterpolation.Linear)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));
    }

    protected override void DrawRepresentation(IGiWorldDraw worldDraw)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

        // The axis segment is drawn only at exactly two points. With any other count, only the
        // joint lines appear.
        if (AxisPoints.Count == 2)
        {
            worldDraw.Geometry().Polyline(AxisPoints, Vector3.ZAxis);
        }

        if (!JointElementLines.IsEmpty())
        {
            // The traits context is disposed at the end of this block, so the color setting is
            // limited to the joint polylines drawn inside it.
            using var traitsContext = worldDraw.SubEntityTraits().NewTraits();
            traitsContext.SetColor(JointElementColor);

            foreach (var polyline in JointElementLines)
            {
                worldDraw.Geometry().Polyline(polyline.Vertices, Vector3.ZAxis);
            }
        }
    }
}
