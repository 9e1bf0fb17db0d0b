// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a dictionary of a drawing database.
using System;
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// Objects by name; names compare ignoring case.
    /// </summary>
    public sealed class DbDictionary : CadDbObject, IDbDictionary
    {
        private readonly Dictionary<string, ObjectId> _entries = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Adds the object to the dictionary's database, owned by the dictionary, under the name.
        /// </summary>
        public ObjectId SetAt(string name, CadDbObject dbObject)
        {
            ArgumentNullException.ThrowIfNull(name);
            var id = Database.Add(dbObject, Id);
            _entries[name] = id;
            return id;
        }

        public bool Has(string name) => _entries.ContainsKey(name);

        public ObjectId GetAt(string name)
        {
            return _entries.TryGetValue(name, out var id) ? id : throw new KeyNotFoundException($"The dictionary holds no '{name}'.");
        }
    }
}
