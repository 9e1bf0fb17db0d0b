/*
 * Adapts a repository description router, whose callbacks carry no id, to the wrapper interface
 * keyed by InstanceId. The server repository's RepositoryId supplies the id for each callback.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class RepositoryRouterWrapper<TData> : 
    IDescriptionRouterWrapper<TData, InstanceId>
{
    private readonly IRepositoryDescriptionRouter<TData> _descriptionRouter;
    private readonly IConcurrentServerRepository _serverRepository;

    public RepositoryRouterWrapper(IRepositoryDescriptionRouter<TData> descriptionRouter,
        IConcurrentServerRepository serverRepository )
    {
        Guard.ThrowIf.Argument.IsNull(descriptionRouter);
        Guard.ThrowIf.Argument.IsNull(serverRepository);
        _descriptionRouter = descriptionRouter;
        _serverRepository = serverRepository;
    }

    public IDescriptionRouterWrapper<TData, InstanceId> Where(Func<InstanceId, bool> predicate, IDescriptionNotifier<InstanceId> notifier)
        => new RepositoryRouterWrapper<TData>(_descriptionRouter, _serverRepository);

    public void Do(Action<InstanceId, TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // RepositoryId is read each time the callback runs, not when Do is called.
        _descriptionRouter.Do(data => action(_serverRepository.RepositoryId, data));
    }

    public void OnDataStopSatisfying(Action<InstanceId> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // The id-less stop callback is turned into a call with the repository id, read when the
        // callback runs.
        _descriptionRouter.OnDataStopSatisfying(() => action(_serverRepository.RepositoryId));
    }
}
