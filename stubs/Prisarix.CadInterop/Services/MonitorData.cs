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
    }
}
