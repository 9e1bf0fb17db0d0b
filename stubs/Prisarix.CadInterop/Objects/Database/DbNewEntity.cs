// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a new custom entity not yet in its block.
using System;
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A made custom entity waiting to be appended to its block.
    /// </summary>
    public sealed class DbNewEntity<T> where T : CadDbEntityBase
    {
        private readonly DbBlockTableRecord _record;
        private readonly T _entity;

        internal DbNewEntity(DbBlockTableRecord record)
        {
            _record = record;
            _entity = (T)Activator.CreateInstance(typeof(T), new CadDbObjectContext())!;
        }

        /// <summary>
        /// Adds the entity to the block and leaves it open for write.
        /// </summary>
        public T Append()
        {
            _record.AppendEntity(_entity);
            _entity.OpenNew(_record.Application);
            return _entity;
        }

        private sealed class CadDbObjectContext : CadDbObjectBase.ICadContext;
    }
}
