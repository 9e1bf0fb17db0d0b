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
    }
}
