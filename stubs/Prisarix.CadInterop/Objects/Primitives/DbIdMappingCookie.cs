// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the id mapping of a deep clone.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The mapping of source object ids to the ids of their copies that a deep clone builds, into
    /// the destination database.
    /// </summary>
    public sealed class DbIdMappingCookie : IEnumerable<KeyValuePair<ObjectId, ObjectId>>
    {
        public DbIdMappingCookie(CadDatabaseId destinationDatabaseId)
        {
            DestinationDatabaseId = destinationDatabaseId ?? throw new ArgumentNullException(nameof(destinationDatabaseId));
        }

        public CadDatabaseId DestinationDatabaseId { get; }

        private readonly List<KeyValuePair<ObjectId, ObjectId>> _pairs = new();

        /// <summary>
        /// The mapping of a deep clone from one open database into another.
        /// </summary>
        public DbIdMappingCookie(CadDatabaseCookie originalDatabase, CadDatabaseCookie destinationDatabase)
            : this(destinationDatabase?.Id!)
        {
            OriginalDatabase = originalDatabase ?? throw new ArgumentNullException(nameof(originalDatabase));
        }

        /// <summary>
        /// The database the originals are in; null when the mapping was made for the destination alone.
        /// </summary>
        public CadDatabaseCookie? OriginalDatabase { get; }

        /// <summary>
        /// The database the copies are made in.
        /// </summary>
        public CadDatabaseCookie? DestinationDatabase => new(DestinationDatabaseId);

        /// <summary>
        /// Records the copy made of an original.
        /// </summary>
        public void Add(ObjectId originalId, ObjectId copyId) => _pairs.Add(new(originalId, copyId));

        /// <summary>
        /// The originals' ids (keys) and their copies' ids (values), in the order the copies were made.
        /// </summary>
        public IEnumerator<KeyValuePair<ObjectId, ObjectId>> GetEnumerator() => _pairs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
