// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a new custom object not yet in its database.
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A made object waiting to be appended at its dictionary entry.
    /// </summary>
    public sealed class DbNewObject<T> where T : CadDbObjectBase
    {
        private readonly DbDictionaryEntry<T> _entry;

        internal DbNewObject(DbDictionaryEntry<T> entry, T dbObject)
        {
            _entry = entry;
            Object = dbObject;
        }

        public T Object { get; }

        /// <summary>
        /// Adds the object to the dictionary under the entry's name and leaves it open for write.
        /// </summary>
        public T Append()
        {
            _entry.Dictionary.SetAt(_entry.Name, Object);
            Object.OpenNew(_entry.Dictionary.Application);
            return Object;
        }
    }
}
