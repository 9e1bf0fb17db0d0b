// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a block of a drawing database.
using System.Collections.Generic;
using Prisarix.CadInterop.Objects;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A block: the entities it owns.
    /// </summary>
    public interface IDbBlockTableRecord : ICadDbObject
    {
        IEnumerable<ObjectId> NewIterator(bool skipErased = true, bool onlyEntities = true);

        /// <summary>
        /// The box around the block's entities; null when there is nothing to enclose.
        /// </summary>
        DbExtents? GetGeomExtents();

        /// <summary>The block's name.</summary>
        string Name { get; }

        /// <summary>The block's id.</summary>
        ObjectId ObjectId { get; }

        /// <summary>
        /// A foreach over the block gives the ids of its entities that are not erased.
        /// </summary>
        IEnumerator<ObjectId> GetEnumerator() => NewIterator().GetEnumerator();
    }
}
