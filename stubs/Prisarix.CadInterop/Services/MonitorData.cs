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

        private readonly IReadOnlyDictionary<ObjectId, IReadOnlyList<GsMarker>>? _entitiesWithGsMarks;
    }
}
