/*
 * Gives a linear trace symbol's two grips and moves one of them. GetGripGroup adds the adjusted
 * offsets to the axis's end points. MoveGripAtIndexInFamily turns a world shift into instance
 * coordinates, adds it to one offset and writes the whole offset list back.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

/// <summary>
/// A linear trace symbol's two grips: its axis's first and last points shifted by its first and
/// last offset points; a grip moved shifts its offset point.
/// </summary>
internal sealed partial class LinearTraceGraphicSymbolFamilyGripProvider
{
    public GripGroup GetGripGroup(IAxis axis, ITraceGraphicSymbol trace)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(trace);

        var points = axis.InterpolationPoints;
        // An axis with fewer than two points has no ends to place grips on, so the group is empty
        // instead of failing.
        if (points.Count < 2)
        {
            return new GripGroup(new List<Position3D>());
        }

        var offsets = AdjustOffsetPoints(trace.OffsetPoints);
        return new GripGroup(new List<Position3D> { points[0] + offsets[0], points[^1] + offsets[1] });
    }

    public void MoveGripAtIndexInFamily(IAxis axis, PredefinedFamily<ITraceGraphicSymbol> graphicSymbolFamily,
        IRepositoryReadAccess readAccess, int gripNumber, SpaceVector shift)
    {
        Guard.ThrowIf.Argument.IsNull(axis);
        Guard.ThrowIf.Argument.IsNull(readAccess);
        // Only grips 0 and 1 exist: grip 0 pairs with the first offset and grip 1 with the second.
        Guard.ThrowIf.Argument.OutOfRange(gripNumber, 0, 1);

        var facade = graphicSymbolFamily.Facade();
        var localShift = TraceGraphicSymbolGripShift.ToInstanceCoordinates(
            _instanceTransformationProvider.GetProductInstanceTransformation(readAccess, facade.HiddenObjectId), shift);
        var offsets = AdjustOffsetPoints(facade.OffsetPoints);
        // The list written back is the adjusted one, so whatever AdjustOffsetPoints changes is
        // stored too. With gripNumber 1, only the second entry gets localShift added.
        graphicSymbolFamily.EditableFacade().SetProperty(f => f.OffsetPoints,
            offsets.Select((offset, index) => index == gripNumber ? offset + localShift : offset).ToList());
    }
}
