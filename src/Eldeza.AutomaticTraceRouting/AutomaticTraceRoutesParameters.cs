using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting;

/// <summary>
/// What an automatic routing asks for: at most <see cref="MaxTraceRoutesCount"/> routes; with a
/// <see cref="PreservedDistanceFromTerminalStraightElementConnectionsToBoundary"/>, a terminal connection at a
/// straight element's end is first moved to that element's nearest boundary, keeping this distance.
/// </summary>
public sealed record AutomaticTraceRoutesParameters(uint MaxTraceRoutesCount,
    Length? PreservedDistanceFromTerminalStraightElementConnectionsToBoundary);
