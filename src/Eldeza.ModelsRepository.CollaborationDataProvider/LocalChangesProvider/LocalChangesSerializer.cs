/*
 * Writes transaction ids into a marker-seekable stream, each followed by a marker storing the
 * position where that id began; reading takes id-marker pairs until the stream ends, and rollback
 * seeks back once per rolled-back id through those markers.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;

[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class LocalChangesSerializer : ILocalChangesSerializer
{
    public void Rollback(ISeekableByMarkersDataStream dataStream, int rolledBackTransactionIdsCount)
    {
        Guard.ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
        // A zero or negative count leaves the stream unchanged.
        for (var i = 0; i < rolledBackTransactionIdsCount; i++)
        {
            _ = dataStream.SeekByPreviousPositionMarker();
        }
    }

    public void SerializeLocalChanges(ISeekableByMarkersDataStream dataStream, 
        IEnumerable<TransactionId> transactionIds)
    {
        Guard.ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
        Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));
        
        // Each marker stores its own record's start: writing ids A and B from position 0 marks A
        // with 0 and B with the position after A's marker.
        var position = dataStream.Position;
        foreach (var id in transactionIds)
        {
            dataStream.SerializeTransactionId(id);
            _ = dataStream.SerializePositionMarker(position);
            position = dataStream.Position;
        }
    }
    
    public IReadOnlyList<TransactionId> DeserializeLocalChanges(ISeekableByMarkersDataStream dataStream)
    {
        Guard.ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
        var ids = new List<TransactionId>();
        // Starts from the current position, so the stream must already sit at the first record.
        while (dataStream.Position != dataStream.Length)
        {
            var id = dataStream.DeserializeTransactionId();
            ids.Add(id);
            _ = dataStream.DeserializePositionMarker();
        }
        return ids;
    }
}
