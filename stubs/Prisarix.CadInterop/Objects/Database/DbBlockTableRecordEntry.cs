// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the place of a new entity in a block.
namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A place in a block that a new entity takes when it is appended.
    /// </summary>
    public sealed class DbBlockTableRecordEntry<T> where T : class
    {
        internal DbBlockTableRecordEntry(DbBlockTableRecord record)
        {
            Record = record;
        }

        internal DbBlockTableRecord Record { get; }
    }
}
