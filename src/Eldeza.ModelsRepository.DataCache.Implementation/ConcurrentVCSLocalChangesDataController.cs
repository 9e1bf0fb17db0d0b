/*
 * Builds a snapshot of uncommitted local changes and undo/redo availability and pushes it into the
 * local-changes cache under the server repository's id. As in the VCS controller, the constructor
 * checks and stores its dependencies and then synchronizes once, so a snapshot exists from
 * construction on.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentVCSLocalChangesDataController : IConcurrentVCSLocalChangesDataController
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentServerRepository _serverRepository;
    private readonly IConcurrentDataCacheInternal<IVCSLocalChangesData> _vcsLocalChangesDataCache;

    public ConcurrentVCSLocalChangesDataController(IConcurrentRepository repository,
                                                    IConcurrentServerRepository serverRepository,
                                                    IConcurrentDataCacheInternal<IVCSLocalChangesData>
                                                        vcsLocalChangesDataCache
    )
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(serverRepository);
        Guard.ThrowIf.Argument.IsNull(vcsLocalChangesDataCache);
        _repository = repository;
        _serverRepository = serverRepository;
        _vcsLocalChangesDataCache = vcsLocalChangesDataCache;

        SynchronizeData();
    }

    public void SynchronizeData()
    {
        using IVCSReadConnection vcsReadConnection = _repository.VCSReadConnection();
        using IRepositoryReadConnection readConnection = _repository.ReadConnection(true);

        _vcsLocalChangesDataCache.PushData(_serverRepository.RepositoryId
                                          , new VCSLocalChangesData(vcsReadConnection.LocalUncommittedChanges()
                                                                  , readConnection.CanRedo
                                                                  , readConnection.CanUndo
                                        )
        );
    }
}
