/*
 * Immutable value describing a trace axis: its start and end points, its kind, and an optional
 * trace center at the start.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

[StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
public readonly record struct TraceAxisPlacement(
    Position3D Start,
    Position3D End,
    TraceAxisKind Kind,
    Position3D? StartTraceCenterPosition)
{
    public Position3D Start { get; init; } = Start;
    public Position3D End { get; init; } = End;
    public TraceAxisKind Kind { get; init; } = Kind;
    public Position3D? StartTraceCenterPosition { get; init; } = StartTraceCenterPosition;
    /// <summary>
    /// A default instance skips this initializer and so reports false; the attribute asks callers
    /// to check this flag before use.
    /// </summary>
    public bool IsInitialized { get; } = true;

    public bool HasLength => Start.Equals(End, Meter.Epsilon) == false;

    public bool CanRotateTrace
    {
        get
        {
            // For ByStructureAxis the trace can rotate only when a start center is set and lies
            // within Meter.Epsilon of Start. Every other kind can always rotate.
            if (Kind == TraceAxisKind.ByStructureAxis)
            {
                if (StartTraceCenterPosition is not Position3D traceCenterPosition)
                {
                    return false;
                }
                return traceCenterPosition.Equals(Start, Meter.Epsilon);
            }
            else
            {
                return true;
            }             
        }
    }
}
