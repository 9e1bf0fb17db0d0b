/*
 * Adds a list of joint element polylines to the axis jig, for trace previews that show joints
 * beside the axis points.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadCommands.Common;

public abstract class TraceAxisJigRepresentation : AxisJigRepresentation
{
    protected TraceAxisJigRepresentation(
        IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry,
        TraceSegmentInterpolation traceSegmentInterpolation)
        : base(dwgViewDataEntry, traceSegmentInterpolation)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));
    }

    /// <summary>
    /// Callers fill this list. LineTraceAxisJigRepresentation draws every entry in its joint color.
    /// </summary>
    public List<Polyline3D> JointElementLines { get; } = new List<Polyline3D>();
}
