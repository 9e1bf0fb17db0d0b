// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the id mapping of a deep clone.
using System;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The mapping of source object ids to the ids of their copies that a deep clone builds, into
    /// the destination database.
    /// </summary>
    public sealed class DbIdMappingCookie
    {
        public DbIdMappingCookie(CadDatabaseId destinationDatabaseId)
        {
            DestinationDatabaseId = destinationDatabaseId ?? throw new ArgumentNullException(nameof(destinationDatabaseId));
        }

        public CadDatabaseId DestinationDatabaseId { get; }
    }
}
