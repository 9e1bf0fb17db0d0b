using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands;

/// <summary>
/// The end connection's position, written from the command's call (no file of the first commit holds it).
/// </summary>
internal sealed partial class ManuallyRouteTraceCadCommand
{
    /// <summary>
    /// A connection is found at a trace's center, while the segment's ends lie on the routed axis: the end
    /// moved by the start's offset from the axis to the trace center, or the end itself without one.
    /// </summary>
    private static Position3D GetEndConnectionPosition(Position3D startPosition, Position3D endPosition, Position3D? startTraceCenterPosition)
    {
        return startTraceCenterPosition is { } startTraceCenter ? endPosition + (startTraceCenter - startPosition) : endPosition;
    }
}
