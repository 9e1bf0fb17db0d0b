/*
 * Adapts a single product description router to the wrapper interface keyed by RepositoryObjectId.
 * Each call is forwarded after a null check.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal sealed class ProductDescriptionRouterWrapper<TData> : 
    IDescriptionRouterWrapper<TData, RepositoryObjectId>
{
    private readonly IProductDescriptionRouter<TData> _descriptionRouter;

    public ProductDescriptionRouterWrapper(IProductDescriptionRouter<TData> descriptionRouter)
    {
        Guard.ThrowIf.Argument.IsNull(descriptionRouter);
        _descriptionRouter = descriptionRouter;
    }

    public IDescriptionRouterWrapper<TData, RepositoryObjectId> Where(Func<RepositoryObjectId, bool> predicate, IDescriptionNotifier<RepositoryObjectId> notifier)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        Guard.ThrowIf.Argument.IsNull(notifier);
        // The inner router does the filtering, and its result is wrapped again so callers keep the
        // wrapper interface.
        return new ProductDescriptionRouterWrapper<TData>(_descriptionRouter.Where(predicate, notifier));
    }

    public void Do(Action<RepositoryObjectId, TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // The action is registered on the inner router unchanged; when it runs depends on that
        // router.
        _descriptionRouter.Do(action);
    }

    public void OnDataStopSatisfying(Action<RepositoryObjectId> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        _descriptionRouter.OnDataStopSatisfying(action);
    }
}
