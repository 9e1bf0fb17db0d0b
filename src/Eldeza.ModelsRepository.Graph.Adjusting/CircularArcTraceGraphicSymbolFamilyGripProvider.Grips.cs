using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// An arc trace symbol's grips: each of its axis's points shifted by its offset point; a grip moved
/// shifts its offset point.
/// </summary>
internal sealed partial class CircularArcTraceGraphicSymbolFamilyGripProvider
{
    /// <summary>
    /// Both methods take the offsets from AdjustOffsetPoints and index them by axis point position,
    /// so that list must hold at least one offset per interpolation point.
    /// </summary>
    public GripGroup GetGripGroup(IAxis axis, ITraceGraphicSymbol trace)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(trace);

        var points = axis.InterpolationPoints;
        var offsets = AdjustOffsetPoints(points, trace.OffsetPoints);
        // Grip i is axis point i plus offset i, so point (1,0,0) with offset (0,2,0) gives grip
        // (1,2,0).
        return new GripGroup(points.Select((point, index) => point + offsets[index]).ToList());
    }

    public void MoveGripAtIndexInFamily(IAxis axis, PredefinedFamily<ITraceGraphicSymbol> graphicSymbolFamily,
        IRepositoryReadAccess readAccess, int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        // gripNumber must index an axis point, from 0 to the point count minus one.
        Guard.ThrowIf.Argument.OutOfRange(gripNumber, 0, axis.InterpolationPoints.Count - 1);

        var facade = graphicSymbolFamily.Facade();
        // The shift is taken into the coordinates of the instance transformation for the facade's
        // hidden object id before it is added to an offset.
        var localShift = TraceGraphicSymbolGripShift.ToInstanceCoordinates(
            _instanceTransformationProvider.GetProductInstanceTransformation(readAccess, facade.HiddenObjectId), shift);
        var offsets = AdjustOffsetPoints(axis.InterpolationPoints, facade.OffsetPoints);
        // Only the offset at gripNumber changes, yet the whole list is written back, with the
        // other offsets passed through.
        graphicSymbolFamily.EditableFacade().SetProperty(f => f.OffsetPoints,
            offsets.Select((offset, index) => index == gripNumber ? offset + localShift : offset).ToList());
    }
}
