/*
 * Internal contract for grips on trace graphic symbols. The mediator below picks an implementation
 * by its TraceSegmentInterpolation. The implementation builds grips from the axis plus the symbol
 * and moves a grip by index through a read access.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Container;

namespace Eldeza.ModelsRepository.Graph.Adjusting;

internal interface ITraceGraphicSymbolFamilyGripProvider
{
    TraceSegmentInterpolation TraceSegmentInterpolation { get; }

    GripGroup GetGripGroup(IAxis axis, ITraceGraphicSymbol trace);

    void MoveGripAtIndexInFamily(IAxis axis, PredefinedFamily<ITraceGraphicSymbol> graphicSymbolFamily,
        IRepositoryReadAccess readAccess, int gripNumber, SpaceVector shift);
}
