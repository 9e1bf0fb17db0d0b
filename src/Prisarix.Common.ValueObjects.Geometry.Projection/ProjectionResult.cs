using System.Collections.Generic;

namespace Prisarix.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// What the hidden-line removal leaves: the visible segments of the scene's edges.
/// </summary>
public sealed class ProjectionResult
{
    public ProjectionResult(IReadOnlyList<Segment> visibleSegments)
    {
        Guard.ThrowIf.Argument.IsNull(visibleSegments);

        VisibleSegments = visibleSegments;
    }

    public IReadOnlyList<Segment> VisibleSegments { get; }
}
