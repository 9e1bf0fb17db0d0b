/*
 * Bundles what a merge write needs: the merge read side, connection data access, repository write
 * access and control of the event publisher.
 */
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;

namespace Eldeza.ModelsRepository.Connection;

public interface IMergeRepositoryWriteAccess
{
    IMergeRepositoryReadAccess ReadAccess { get; }
    IRepositoryConnectionDataAccess DataAccess { get; }
    IRepositoryAccess RepositoryAccess { get; }
    IRepositoryEventPublisherController EventPublisherController { get; }
}
