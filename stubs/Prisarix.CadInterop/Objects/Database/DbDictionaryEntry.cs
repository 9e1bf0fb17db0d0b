// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the place of a new custom object in a dictionary.
using System;
using Prisarix.CadInterop.Objects.CustomObjects;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A name in a dictionary that a new custom object takes when it is appended.
    /// </summary>
    public sealed class DbDictionaryEntry<T> where T : CadDbObjectBase
    {
        internal DbDictionaryEntry(DbDictionary dictionary, string name)
        {
            Dictionary = dictionary;
            Name = name;
        }

        internal DbDictionary Dictionary { get; }

        public string Name { get; }

        /// <summary>
        /// Makes the object with its context; it joins the dictionary when appended.
        /// </summary>
        public DbNewObject<T> Create()
        {
            var dbObject = (T)Activator.CreateInstance(typeof(T), new CadDbObjectContext())!;
            return new DbNewObject<T>(this, dbObject);
        }

        private sealed class CadDbObjectContext : CadDbObjectBase.ICadContext;
    }
}
