/*
 * Holds the free and elevation fixations and the base point they are measured from, and runs every
 * update under one lock so that the values and the base point change together. UpdateBasePoint
 * only moves the base and leaves the values as they are. ChangeBasePointKeepingFixedPositions
 * first rebases each value against the old base and only then stores the new one.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.TraceRouting.PointFixation;

/// <summary>
/// One per routing view model: the free and the elevation fixation, measured from the selected
/// construction's base point.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentPointFixationManager : IConcurrentPointFixationManager
{
    private readonly object _syncRoot = new();
    private readonly ElevationPointFixation _elevationFixation = new();
    private readonly PointFixationBase[] _pointFixations;
    private Position3D _basePoint;

    public ConcurrentPointFixationManager()
    {
        // Free comes first, as the interface promises; the elevation fixation also has its own
        // field so that its BasePoint can be kept in step.
        _pointFixations = [new FreePointFixation(), _elevationFixation];
        PointFixations = _pointFixations;
    }

    public IReadOnlyList<IPointFixation> PointFixations { get; }

    public void UpdateValues(in Position3D endTracePoint)
    {
        lock (_syncRoot)
        {
            foreach (var pointFixation in _pointFixations)
            {
                pointFixation.UpdateValue(endTracePoint, _basePoint);
            }
        }
    }

    public void UpdateBasePoint(in Position3D basePoint)
    {
        lock (_syncRoot)
        {
            _basePoint = basePoint;
            _elevationFixation.BasePoint = basePoint;
        }
    }

    public void ChangeBasePointKeepingFixedPositions(in Position3D basePoint)
    {
        lock (_syncRoot)
        {
            foreach (var pointFixation in _pointFixations)
            {
                // This must run before _basePoint is overwritten, because rebasing needs the old
                // base. Example: a 2 m elevation over an old base at Z 10 becomes 2 + (10 − 11) =
                // 1 m over a new base at Z 11, so the height stays at 12.
                pointFixation.RebaseValue(_basePoint, basePoint);
            }

            _basePoint = basePoint;
            _elevationFixation.BasePoint = basePoint;
        }
    }
}
