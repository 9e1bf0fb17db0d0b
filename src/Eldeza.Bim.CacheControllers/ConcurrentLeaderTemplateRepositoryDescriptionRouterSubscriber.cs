/*
 * Feeds repository changes into the drawing-data-by-leader-template cache controller. Views with
 * at least one template leader reference are paired with a lazily built set of their product's
 * instance ids and reported as changed, and views that stop matching are forgotten by ViewId.
 * Leader-template products are reported as changed, or forgotten when they stop matching, keyed by
 * model id. Subscribe is where every callback is registered, and each callback only calls the
 * injected cache controller.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// One subscriber exists per project lifetime scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber : IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly IConcurrentDrawingDataByLeaderTemplateCacheController _drawingDataByLeaderTemplateCacheController;

    public ConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber(IConcurrentDrawingDataByLeaderTemplateCacheController drawingDataByLeaderTemplateCacheController)
    {
        Guard.ThrowIf.Argument.IsNull(drawingDataByLeaderTemplateCacheController);
        _drawingDataByLeaderTemplateCacheController = drawingDataByLeaderTemplateCacheController;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {   
        Guard.ThrowIf.Argument.IsNull(router);

        // Each view is paired with the instance-id set of its product, and the filter drops views
        // whose TemplateLeaderReferences is empty, so removing the last reference makes a view
        // stop satisfying.
        var viewDataController = router.ForProducts<IProductDescriptionForLeadersByLeaderTemplateAdding>()
            .With(selector => selector.SelectInstances<IAnyProductInstanceDescription>())
            .Select(data => CreateLazyProductInstanceIds(data.Item1))
            .ForViews<IViewWithTemplateLeaderReferencesDescription>()
            .WhereLightweight(data => data.Item2.TemplateLeaderReferences.Count > 0);
        viewDataController.Do(data => OnLeaderReferencesExist(data));
        // The raw id is wrapped in ViewId to match the key that OnViewWithLeadersByTemplateChanged
        // receives as data.Item2.Id.
        viewDataController.OnDataStopSatisfying(id => _drawingDataByLeaderTemplateCacheController.ForgetViewWithLeadersByTemplate(new ViewId(id)));

        var productDataController = router.ForProducts<ILeaderTemplateProductDescriptionWithEveryFamilyPresence>();
        // Both product callbacks key the cache by the ModelId part of the product id.
        productDataController.OnDataStopSatisfying(id => _drawingDataByLeaderTemplateCacheController.ForgetLeaderTemplateProduct(id.ModelId));
        productDataController.Do(data => _drawingDataByLeaderTemplateCacheController.OnLeaderTemplateProductChanged(data.Item2.Id.ModelId));
    }

    private static Lazy<ConstantSet<ProductInstanceId>> CreateLazyProductInstanceIds(IReadOnlyCollection<IAnyProductInstanceDescription> productInstances)
    {
        // Building the set is deferred until Value is read, which happens in
        // ToStateOfViewWithLeadersByTemplate, so the instance ids are hashed only for views that
        // pass the reference-count filter; Lazy's default mode builds the set at most once.
        return new Lazy<ConstantSet<ProductInstanceId>>(() => productInstances.ToConstantSet(instance => instance.Id));
    }  
    
    private static StateOfViewWithLeadersByTemplate ToStateOfViewWithLeadersByTemplate((Lazy<ConstantSet<ProductInstanceId>>, IViewWithTemplateLeaderReferencesDescription) data)
    {
        // Value is read when the Contains method group is bound, so the set is built at this
        // point, and the state receives Contains as a membership test over instance ids.
        return new StateOfViewWithLeadersByTemplate(data.Item2.TemplateLeaderReferences, data.Item1.Value.Contains);
    }

    private void OnLeaderReferencesExist((Lazy<ConstantSet<ProductInstanceId>>, IViewWithTemplateLeaderReferencesDescription) data)
    {
        _drawingDataByLeaderTemplateCacheController.OnViewWithLeadersByTemplateChanged(data.Item2.Id, ToStateOfViewWithLeadersByTemplate(data));
    }
}
