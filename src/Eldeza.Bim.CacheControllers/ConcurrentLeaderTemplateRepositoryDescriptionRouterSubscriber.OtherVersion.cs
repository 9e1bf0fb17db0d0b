/*
 * Keeps the drawing cache informed about views that reference leader templates and about
 * leader-template products. Subscribe registers two router chains. The first handles views of
 * products that can add leaders by template; it carries the set of that product's instance ids and
 * lets through only views with at least one template leader reference. The second handles
 * leader-template products described with every family present. New or changed values reach the
 * cache controller through the two ConsiderNewValue overloads, and when routed data stops
 * satisfying a chain, the matching view or model is forgotten. The cache controller is the only
 * state and is set once in the constructor.
 */
using System.Linq;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Bim.CacheControllers
{
    /// <summary>
    /// Потокобезопасный подписчик на маршрутизатор описаний, сохраняющий в кэше информацию о привязке видов к шаблонным выносным линиям только для видов, имеющих ссылки на шаблонные выносные линии.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber : IConcurrentRepositoryDescriptionRouterSubscriber
    {
        #region Образцы методов

        /// <summary>
        /// Pairs the view's template leader references with a membership test over the product's
        /// instance ids. The Contains method group captures the set itself, so later membership
        /// questions are answered against the set built during routing.
        /// </summary>
        private static StateOfViewWithLeadersByTemplate ToStateOfViewWithLeadersByTemplate(
            (ConstantSet<ProductInstanceId> viewIds, IViewWithTemplateLeaderReferencesDescription description) data)
        {
            return new StateOfViewWithLeadersByTemplate(data.description.TemplateLeaderReferences, data.viewIds.Contains);
        }
        #endregion

        /// <summary>
        /// Сборщик данных с кэширующей информацией о видах, привязанных к шаблонным выносным линиям.
        /// </summary>
        private readonly IConcurrentDrawingDataByLeaderTemplateCacheController _drawingDataByLeaderTemplateCacheController;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="drawingDataByLeaderTemplateCacheController">Сборщик данных с кэширующей информацией о видах, привязанных к шаблонным выносным линиям.</param>
        public ConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber(
            IConcurrentDrawingDataByLeaderTemplateCacheController drawingDataByLeaderTemplateCacheController)
        {
            ThrowIf.Argument.IsNull(drawingDataByLeaderTemplateCacheController, nameof(drawingDataByLeaderTemplateCacheController));
            _drawingDataByLeaderTemplateCacheController = drawingDataByLeaderTemplateCacheController;
        }

        #region Реализация интерфейса IConcurrentRepositoryDescriptionRouterSubscriber
        /// <inheritdoc />
        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            ThrowIf.Argument.IsNull(router, nameof(router));
            // The first element of the routed data is reduced to a constant set of instance ids;
            // for example, a product with instances 7 and 9 gives {7, 9}. The final filter drops
            // views whose TemplateLeaderReferences count is zero, so such views never reach
            // ConsiderNewValue.
            var leaderReferencingUpdater = router.ForProducts<IProductDescriptionForLeadersByLeaderTemplateAdding>()
                .With(selector => selector.SelectInstances<IAnyProductInstanceDescription>())
                .Select(data => data.Item1.ToConstantSet(instance => instance.Id)).ForViews<IViewWithTemplateLeaderReferencesDescription>()
                .WhereLightweight(data => data.Item2.TemplateLeaderReferences.Count > 0);
            // This method group resolves to the overload that takes the instance-id set and the
            // view description.
            leaderReferencingUpdater.Do(ConsiderNewValue);
            // This handler is registered on the filtered chain, and the repository id is wrapped
            // in ViewId, so the entry is forgotten as a view, not as a product.
            leaderReferencingUpdater.OnDataStopSatisfying(id => _drawingDataByLeaderTemplateCacheController.ForgetViewWithLeadersByTemplate(new ViewId(id)));
            // No selector is added to this chain, so its data is paired with None, which matches
            // the second ConsiderNewValue overload.
            var leaderTemplateModelUpdater = router.ForProducts<ILeaderTemplateProductDescriptionWithEveryFamilyPresence>();
            // Only the model part of the repository object id is used, the same key that
            // OnLeaderTemplateProductChanged receives in the second ConsiderNewValue.
            leaderTemplateModelUpdater.OnDataStopSatisfying(id => _drawingDataByLeaderTemplateCacheController.ForgetLeaderTemplateProduct(id.ModelId));
            leaderTemplateModelUpdater.Do(ConsiderNewValue);
        }
        #endregion

        #region Обработчики
        /// <summary>
        /// Forwards a view update keyed by the view description's id, together with a state built
        /// from the routed instance-id set.
        /// </summary>
        private void ConsiderNewValue((ConstantSet<ProductInstanceId> viewIds, IViewWithTemplateLeaderReferencesDescription description) data)
        {
            _drawingDataByLeaderTemplateCacheController.OnViewWithLeadersByTemplateChanged(data.description.Id, ToStateOfViewWithLeadersByTemplate(data));
        }

        private void ConsiderViewWithLeadersByTemplateIsCanceled(RepositoryObjectId viewId)
        {
            _drawingDataByLeaderTemplateCacheController.ForgetViewWithLeadersByTemplate(new ViewId(viewId));
        }

        private void ConsiderLeaderTemplateProductIsCanceled(RepositoryObjectId leaderTemplateProduct)
        {
            _drawingDataByLeaderTemplateCacheController.ForgetLeaderTemplateProduct(leaderTemplateProduct.ModelId);
        }

        /// <summary>
        /// Only the product's model id is reported; nothing else from the description is passed to
        /// the cache controller.
        /// </summary>
        private void ConsiderNewValue((None, ILeaderTemplateProductDescriptionWithEveryFamilyPresence description) data)
        {
            _drawingDataByLeaderTemplateCacheController.OnLeaderTemplateProductChanged(data.description.Id.ModelId);
        }
        #endregion
    }
}
