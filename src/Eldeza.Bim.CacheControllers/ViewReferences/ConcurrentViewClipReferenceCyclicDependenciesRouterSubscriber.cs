/*
 * Keeps a cyclic-dependency collector informed about views whose clip references are non-empty,
 * passing each view's id, the source view ids taken from its references, and a display name built
 * from product and view names. Subscribe registers a callback for matching view changes and a
 * callback that forgets views which stop matching. It then enumerates the views already in the
 * repository to seed the collector.
 */
#nullable enable

using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.Bim.CacheControllers.ViewReferences;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentViewClipReferenceCyclicDependenciesRouterSubscriber
  : IConcurrentRepositoryDescriptionRouterSubscriber
{
  public ConcurrentViewClipReferenceCyclicDependenciesRouterSubscriber(
    IConcurrentViewClipReferenceCyclicDependenciesCollector collector,
    IConcurrentRepository repository)
  {
    Guard.ThrowIf.Argument.IsNull(collector, nameof(collector));
    Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

    _collector = collector;
    _repository = repository;
  }

  public void Subscribe(
    IRepositoryDescriptionRouterWithNoneData router)
  {
    Guard.ThrowIf.Argument.IsNull(router, nameof(router));

    // A view whose clip reference list becomes empty fails this filter, so it reaches the forget
    // callback rather than the change callback.
    var viewsRouter = router.ForProducts<INamedAnyNotTemplateProductDescription>().ForViews<IViewWithClipReferencesAndPathDescription>().WhereLightweight(data => data.Item2.ViewClipReferences.Count > 0);

    viewsRouter.Do(
      data =>
      {
        _collector.OnViewChanged(data.Item2.Id, CollectSourceViewIds(data.Item2.ViewClipReferences.ToReadOnly()),
          ViewDisplayName.Format(data.Item1.Item2.Name.Name, data.Item2.Path.ViewName));
      });

    // The callback receives an untyped id, which is wrapped back into a ViewId for the collector.
    viewsRouter.OnDataStopSatisfying(id => { _collector.ForgetView(new ViewId(id)); });

    // The router callbacks react only to later changes, so this pass covers views already stored
    // when Subscribe runs.
    using var connection = _repository.ReadConnection(true);

    foreach (var (product, view, viewClipReferences) in connection.EnumerateViewsWithClipReferences())
    {
      var productName = product.GetProductName();
      // A view without the IViewPath facade passes an empty view name to ViewDisplayName.Format.
      var viewName = view.TryGetPredefinedFacade<IViewPath>(out var viewPath)
        ? viewPath.ViewName
        : string.Empty;

      _collector.OnViewChanged(view.Id, CollectSourceViewIds(viewClipReferences), ViewDisplayName.Format(productName, viewName));
    }
  }

  private readonly IConcurrentViewClipReferenceCyclicDependenciesCollector _collector;
  private readonly IConcurrentRepository _repository;
}
