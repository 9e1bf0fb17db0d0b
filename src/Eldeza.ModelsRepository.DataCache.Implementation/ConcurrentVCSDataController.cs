/*
 * Builds a snapshot of version-control state and pushes it into the VCS data cache under the
 * server repository's id. The constructor checks and stores its three dependencies and then calls
 * SynchronizeData once, so the cache holds a snapshot as soon as the controller exists. Each later
 * SynchronizeData call pushes a new snapshot. Every call opens its own VCS read connection and
 * reads all values through it. That connection is disposed when the method returns.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentVCSDataController : IConcurrentVCSDataController
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentServerRepository _serverRepository;
    private readonly IConcurrentDataCacheInternal<IVCSData> _vcsDataCache;

    public ConcurrentVCSDataController(IConcurrentRepository repository,
                                       IConcurrentServerRepository serverRepository,
                                       IConcurrentDataCacheInternal<IVCSData> vcsDataCache
    )
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(serverRepository);
        Guard.ThrowIf.Argument.IsNull(vcsDataCache);
        _repository = repository;
        _serverRepository = serverRepository;
        _vcsDataCache = vcsDataCache;

        // Runs only after all three fields are assigned, because SynchronizeData reads _repository
        // and _serverRepository and writes through _vcsDataCache.
        SynchronizeData();
    }

    public void SynchronizeData()
    {
        using IVCSReadConnection readConnection = _repository.VCSReadConnection();
        CommitId currentCommitId = readConnection.GetCurrentCommitId();
        string currentCommitMessage = string.Empty;
        string notNullableCurrentBranchName = string.Empty;
        // With no current commit (the empty id), the message and branch name stay empty strings
        // and no commit or branch lookup is made. Both values in the snapshot are therefore never
        // null.
        if (currentCommitId != CommitId.EmptyId)
        {
            Commit currentCommit = readConnection.GetCommit(currentCommitId);
            currentCommitMessage = currentCommit.Message;
            notNullableCurrentBranchName = readConnection.GetBranch(currentCommit.BranchId).BranchName;
        }

        // Every remaining field is read from the same connection while it is still open, before
        // the using declaration disposes it at method exit.
        _vcsDataCache.PushData(_serverRepository.RepositoryId
                              , new VCSData(readConnection.GetBranches()
                                                          , readConnection.GetCommits()
                                                          , readConnection.GetServerCommitIds().ToConstantSet()
                                                          , currentCommitId
                                                          , currentCommitMessage
                                                          , readConnection.GetCurrentServerConfiguration()
                                                          , notNullableCurrentBranchName
                                                          , readConnection.CanCommitToCurrentBranch()
                                                          , readConnection.CanAmendCurrentCommit()
                                                          , readConnection.CanAmendCurrentCommitInNewBranch()
                                                          , readConnection.IsAttachedToServer()
                                )
        );
    }
}
