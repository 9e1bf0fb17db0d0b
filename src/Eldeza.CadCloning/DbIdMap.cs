/*
 * Holds the destination database id and the destination object ids of one finished deep clone,
 * queued by the reactor until its copy command is sent.
 */
using Prisarix.CadInterop.Objects.Primitives;
using System.Collections.Generic;

namespace Eldeza.CadCloning
{
    internal sealed class DbIdMap
    {
        public DbIdMap(CadDatabaseId destinationDatabaseId, IReadOnlyList<ObjectId> destinationIds)
        {
            Guard.ThrowIf.Argument.IsNull(destinationIds);

            DestinationDatabaseId = destinationDatabaseId;
            DestinationIds = destinationIds;
        }

        public CadDatabaseId DestinationDatabaseId { get; }

        public IReadOnlyList<ObjectId> DestinationIds { get; }
    }
}
