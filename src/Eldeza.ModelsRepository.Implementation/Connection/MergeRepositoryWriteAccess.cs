/*
 * Holds the handles used to write during a merge: connection data access, repository access and
 * the event publisher controller, plus a read view built from the first two. The constructor
 * null-checks every argument, and no property changes after construction.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;

namespace Eldeza.ModelsRepository.Implementation.Connection;

internal sealed class MergeRepositoryWriteAccess :
    IMergeRepositoryWriteAccess
{
    public MergeRepositoryWriteAccess(
        IRepositoryConnectionDataAccess connectionDataAccess,
        IRepositoryAccess repositoryAccess,
        IRepositoryEventPublisherController eventPublisherController
    )
    {
        // The checks come first because building the read view below calls members on
        // connectionDataAccess and repositoryAccess.
        Guard.ThrowIf.Argument.IsNull(
            connectionDataAccess,
            nameof(connectionDataAccess)
        );
        Guard.ThrowIf.Argument.IsNull(
            repositoryAccess,
            nameof(repositoryAccess)
        );
        Guard.ThrowIf.Argument.IsNull(
            eventPublisherController,
            nameof(eventPublisherController)
        );
        // ReadAccess() is called once here, and its result is kept for the life of this object.
        ReadAccess = new MergeRepositoryReadAccess(
            connectionDataAccess.ReadAccess(),
            repositoryAccess.ReadAccess
        );
        DataAccess = connectionDataAccess;
        RepositoryAccess = repositoryAccess;
        EventPublisherController = eventPublisherController;
    }

    public IMergeRepositoryReadAccess ReadAccess { get; }

    public IRepositoryConnectionDataAccess DataAccess { get; }

    public IRepositoryAccess RepositoryAccess { get; }

    public IRepositoryEventPublisherController EventPublisherController { get; }
}
