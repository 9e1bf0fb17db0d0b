// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what the cursor was over when a point was given.
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// The entities under the cursor when the point was picked; default means none.
    /// </summary>
    public readonly struct MonitorData
    {
        public MonitorData(IReadOnlyList<ObjectId> pickedEntities)
        {
            PickedEntities = pickedEntities;
        }

        public IReadOnlyList<ObjectId> PickedEntities { get; }

        /// <summary>The entities under the cursor with the graphics markers of their parts there; empty when none.</summary>
        public IReadOnlyDictionary<ObjectId, IReadOnlyList<GsMarker>> EntitiesWithGsMarks { get => _entitiesWithGsMarks ?? new Dictionary<ObjectId, IReadOnlyList<GsMarker>>(); init => _entitiesWithGsMarks = value; }

        /// <summary>How the host got the point; none (a mouse pick) by default.</summary>
        public PointHistory PointHistory { get; init; }

        /// <summary>The point an object snap gave, read when the history tells of a snap.</summary>
        public CadPoint3D OsnappedPoint { get; init; }

        /// <summary>The object snap's point, when the point was snapped.</summary>
        public bool TryGetOsnappedPointIfSnaped(out CadPoint3D osnappedPoint)
        {
            osnappedPoint = OsnappedPoint;
            return PointHistory.HasFlag(PointHistory.Osnapped);
        }

        private readonly IReadOnlyDictionary<ObjectId, IReadOnlyList<GsMarker>>? _entitiesWithGsMarks;
    }
}
