/*
 * Adapts a view description router to IDescriptionRouterWrapper keyed by RepositoryObjectId. It
 * checks arguments for null and forwards each call to the router. Where does not change this
 * wrapper; it returns a new wrapper around the router that the inner Where returns, so filters can
 * be chained.
 */
#nullable disable

using System;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class ViewDescriptionRouterWrapper<TData>
    : IDescriptionRouterWrapper<TData, RepositoryObjectId>
{
    private readonly IViewDescriptionRouter<TData> _descriptionRouter;

    public ViewDescriptionRouterWrapper(IViewDescriptionRouter<TData> descriptionRouter)
    {
        // Rejecting null here means every later forward has a router to call.
        Guard.ThrowIf.Argument.IsNull(descriptionRouter, nameof(descriptionRouter));
        _descriptionRouter = descriptionRouter;
    }

    public IDescriptionRouterWrapper<TData, RepositoryObjectId> Where(Func<RepositoryObjectId, bool> predicate,
        IDescriptionNotifier<RepositoryObjectId> notifier)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
        Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
        return new ViewDescriptionRouterWrapper<TData>(_descriptionRouter.Where(predicate, notifier));
    }

    public void Do(Action<RepositoryObjectId, TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));
        _descriptionRouter.Do(action);
    }

    public void OnDataStopSatisfying(Action<RepositoryObjectId> action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));
        _descriptionRouter.OnDataStopSatisfying(action);
    }
}
