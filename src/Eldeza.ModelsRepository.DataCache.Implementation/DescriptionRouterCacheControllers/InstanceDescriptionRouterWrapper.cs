/*
 * Adapts a single product instance description router to the wrapper interface keyed by
 * ProductInstanceId. Each call is forwarded after a null check.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class InstanceDescriptionRouterWrapper<TData> : 
    IDescriptionRouterWrapper<TData, ProductInstanceId>
{
    private readonly IInstanceDescriptionRouter<TData> _descriptionRouter;

    public InstanceDescriptionRouterWrapper(IInstanceDescriptionRouter<TData> descriptionRouter)
    {
        Guard.ThrowIf.Argument.IsNull(descriptionRouter);
        _descriptionRouter = descriptionRouter;
    }

    public IDescriptionRouterWrapper<TData, ProductInstanceId> Where(Func<ProductInstanceId, bool> predicate, IDescriptionNotifier<ProductInstanceId> notifier)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        Guard.ThrowIf.Argument.IsNull(notifier);
        // The inner router does the filtering, and its result is wrapped again so callers keep the
        // wrapper interface.
        return new InstanceDescriptionRouterWrapper<TData>(_descriptionRouter.Where(predicate, notifier));
    }

    public void Do(Action<ProductInstanceId, TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // The action is registered on the inner router unchanged; when it runs depends on that
        // router.
        _descriptionRouter.Do(action);
    }

    public void OnDataStopSatisfying(Action<ProductInstanceId> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        _descriptionRouter.OnDataStopSatisfying(action);
    }
}
