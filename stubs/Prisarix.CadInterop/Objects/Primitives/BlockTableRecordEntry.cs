// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a new entity of a block, not yet appended.
using System;
using Prisarix.CadInterop.Objects.Database;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An entity made for a block (by <see cref="CadPrimitivesFactory"/>); Append adds it to the block
    /// and hands it back opened for write.
    /// </summary>
    public sealed class BlockTableRecordEntry<T> where T : class, ICadDbEntity
    {
        private readonly DbBlockTableRecord _record;
        private CadDbEntity? _entity;

        internal BlockTableRecordEntry(DbBlockTableRecord record)
        {
            _record = record;
        }

        internal ObjectId RecordId => _record.Id;

        internal BlockTableRecordEntry<T> With(CadDbEntity entity)
        {
            _entity = entity;
            return this;
        }

        public T Append()
        {
            var entity = _entity ?? throw new InvalidOperationException("No entity was made for the entry.");
            _record.AppendEntity(entity);
            entity.Open(_record.Application ?? throw new InvalidOperationException("The block is not open."), OpenMode.ForWrite);
            return (T)(object)entity;
        }
    }
}
