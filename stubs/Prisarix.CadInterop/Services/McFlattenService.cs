// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's flatten service.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Flattens entities onto a plane. The stand-in holds no solids to flatten.
    /// </summary>
    public sealed class McFlattenService
    {
        /// <summary>The entity's edges seen from the origin along the normal, written into the block table record; the stand-in builds none.</summary>
        public bool TryCalculateHiddenEdges(CadPoint3D origin, CadVector3D normal, ObjectId entityId, ObjectId blockTableRecordId) => false;
    }
}
