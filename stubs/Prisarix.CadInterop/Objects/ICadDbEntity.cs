// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an entity of a drawing database.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects
{
    /// <summary>
    /// A drawn object, owned by a block table record.
    /// </summary>
    public interface ICadDbEntity : ICadDbObject
    {
        /// <summary>
        /// The id of the block table record that owns the entity.
        /// </summary>
        ObjectId BlockId();

        /// <summary>
        /// The entity's id (<see cref="ICadDbObject.Id" />).
        /// </summary>
        ObjectId ObjectId => Id;

        /// <summary>
        /// The points the entity offers for a snap mode; a plain database entity of the stand-in has no geometry, so none.
        /// </summary>
        CadPoint3D[] GetOsnapPoints(OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D worldToDisplayTransformation) => [];

        /// <summary>
        /// The entity's grip points; a plain database entity of the stand-in has no geometry, so none.
        /// </summary>
        CadPoint3D[] GetGripPoints() => [];
    }
}
