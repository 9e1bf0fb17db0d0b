// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a block of a drawing database.
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A block and the entities it owns, in the order they were appended.
    /// </summary>
    public sealed class DbBlockTableRecord : DbSymbolTableRecord, IDbBlockTableRecord
    {
        private readonly List<CadDbObject> _entities = new();

        public DbBlockTableRecord(string name) : base(name)
        {
        }

        /// <summary>
        /// Adds the entity to the block's database, owned by the block.
        /// </summary>
        public ObjectId AppendEntity(CadDbEntity entity)
        {
            ArgumentNullException.ThrowIfNull(entity);
            var id = Database.Add(entity, Id);
            _entities.Add(entity);
            return id;
        }

        /// <summary>
        /// The stand-in's entities hold no geometry, so a block has no extents.
        /// </summary>
        public DbExtents? GetGeomExtents() => null;

        public IEnumerable<ObjectId> NewIterator(bool skipErased = true, bool onlyEntities = true)
        {
            return _entities.Where(entity => !skipErased || !entity.IsErased).Select(entity => entity.Id).ToArray();
        }

        /// <summary>
        /// Adds the custom entity to the block's database, owned by the block.
        /// </summary>
        internal void AppendEntity(CustomObjects.CadDbEntityBase entity)
        {
            Database.Add(entity, Id);
            _entities.Add(entity);
        }

        /// <summary>The block's id.</summary>
        public ObjectId ObjectId => Id;
    }
}
