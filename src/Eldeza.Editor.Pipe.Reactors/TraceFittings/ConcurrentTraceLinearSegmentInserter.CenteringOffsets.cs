using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// The other half of <see cref="ConcurrentTraceLinearSegmentInserter"/>: the centering offsets its axis configuration
/// applies, written from its caller; no file of the first commit holds it.
/// </summary>
internal sealed partial class ConcurrentTraceLinearSegmentInserter
{
    /// <summary>
    /// The points given lie on the trace axis of <paramref name="traceAxisKind"/> (its bottom, top, side or centre),
    /// while the segment's axis, which its geometry now follows, runs through its centre. The axis is moved by the
    /// offset that brings the segment's connection point at the start where its point of that kind lies on
    /// <paramref name="startTraceAxisPosition"/>, or its centre on <paramref name="startTraceCenterPosition"/> when one
    /// is given (the outlet of the fitting the segment starts at). False when the segment has no trace description.
    /// </summary>
    private bool TryApplyCenteringOffsets(
        IProductInstance trace,
        ProductInstancePredefinedFamily<IAxis> traceAxis,
        IRepositoryReadAccess readAccess,
        Position3D startTraceAxisPosition,
        Position3D endTraceAxisPosition,
        TraceAxisKind traceAxisKind,
        Position3D? startTraceCenterPosition)
    {
        if (!_traceDescriptionProvider.TryGetTraceInstanceDescription(trace.AsReadOnly(), readAccess, out var traceDescription))
        {
            return false;
        }

        var startConnection = traceDescription.Geometry.GetNearestConnectionPoint(startTraceAxisPosition);
        var centeredStart = startTraceCenterPosition ??
                            startConnection.AdjustConnectionByFixedTraceAxisPosition(startTraceAxisPosition, traceAxisKind).Position;
        var offset = centeredStart - startConnection.Position;
        if (offset.IsZero())
        {
            return true;
        }

        PositionAxis(traceAxis, startTraceAxisPosition + offset, endTraceAxisPosition + offset);

        return true;
    }
}
