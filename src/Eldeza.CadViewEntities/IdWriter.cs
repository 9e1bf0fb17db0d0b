/*
 * Collects named object ids in two separate maps, hard pointers and plain object ids, each created
 * only on its first write. Callers add entries through the interface methods and later read them
 * back through the internal getters; a map never written to reads as an empty immutable
 * dictionary, so readers need no null checks.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities
{
    /// <summary>
    /// Writor of IDs of entities, that can be found by given name
    /// </summary>
    internal sealed class IdWriter : IIdWriter
    {
      
       private Dictionary<string, ObjectId>? _hardPointerIds;
       private Dictionary<string, ObjectId>? _objectIds;


        /// <summary>
        /// Creates the map on first access, so a writer with no hard pointers never allocates one.
        /// </summary>
        private Dictionary<string, ObjectId> HardPointerIds => _hardPointerIds ?? (_hardPointerIds= new Dictionary<string, ObjectId>());

        private  Dictionary<string, ObjectId> ObjectIds => _objectIds ?? (_objectIds = new Dictionary<string, ObjectId>());
        
        internal IReadOnlyDictionary<string, ObjectId> GetHardPointerIds()
        {
            // Returns the live dictionary itself when it exists, so entries added later through
            // this writer also show up in a reference taken earlier.
            return  (IReadOnlyDictionary<string, ObjectId>?)_hardPointerIds ?? ImmutableDictionary<string, ObjectId>.Empty;
        }

        internal IReadOnlyDictionary<string, ObjectId> GetObjectIds()
        {
            return (IReadOnlyDictionary<string, ObjectId>?)_objectIds ?? ImmutableDictionary<string, ObjectId>.Empty;
        }

        #region Implementation of IIdWriter

        public void AddHardPointer(string name, ObjectId id)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            
            // Dictionary.Add throws ArgumentException on a name that is already present.
            HardPointerIds.Add(name, id);
        }

        public void TryAddHardPointer(string name, ObjectId id)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // On a duplicate name the first id stays and the new one is silently dropped.
            HardPointerIds.TryAdd(name, id);
        }

        public void AddObjectId(string name, ObjectId id)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // Like hard pointers, a repeated name throws here rather than replacing the stored id.
            ObjectIds.Add(name, id);
        }

        #endregion
    }
}
