/*
 * Adapts a family-specific cache controller to the generic concurrent wrapper. Cache entries are
 * keyed by FamilyId, and routing runs on FamilyFacadeWithPossibleUntrackedIndirectDependencies
 * data. The base class does the subscribing and updates the cache. This subclass supplies only the
 * conversion from FamilyId to the untyped key, and a router wrapper built from the grouping data
 * that the controller returns.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers
{
    internal sealed class
        ConcurrentFamilyDataCacheControllerWrapper<TFamilyFacade, TCacheData> :
            ConcurrentDataCacheControllerWrapper<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFamilyFacade>,
                TCacheData, FamilyId>
        where TFamilyFacade : IPredefinedFamilyFacade
        where TCacheData : class
    {
        /// <summary>
        /// Held through its family-specific interface so that ConfigureRouterWrapper can call
        /// ConfigureRouters on it. The base constructor receives this same instance as its general
        /// controller.
        /// </summary>
        private readonly IConcurrentFamilyDataCacheController<TFamilyFacade, TCacheData> _cacheController;

        public
            ConcurrentFamilyDataCacheControllerWrapper(
                IConcurrentFamilyDataCacheController<TFamilyFacade, TCacheData> cacheController,
                IConcurrentDataCacheInternal<TCacheData> dataCache,
                IReadOnlyList<IConcurrentDependentCacheCreatedListener<TCacheData>> cacheCreatedListeners) : base(cacheController, dataCache, cacheCreatedListeners)
        {
            Guard.ThrowIf.Argument.IsNull(cacheController, nameof(cacheController));
            Guard.ThrowIf.Argument.IsNull(dataCache, nameof(dataCache));

            _cacheController = cacheController;
        }

        /// <summary>
        /// The base passes every FamilyId through this method to get the InstanceId key used in the
        /// data cache. That happens for the containment filter, for PushData and for ClearData.
        /// </summary>
        protected override InstanceId GetInstanceId(FamilyId familyId)
        {
            return familyId.AsUntyped();
        }

        protected override FamilyId GetTypedId(InstanceId id)
        {
            return new FamilyId(id);
        }

        private protected override
            IDescriptionRouterWrapper<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFamilyFacade>, FamilyId>
            ConfigureRouterWrapper(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router, nameof(router));
            
            // Runs on each Subscribe call in the base class, so each router subscription gets a
            // new FamilyDescriptionRouterWrapper over the grouping data the controller returns for
            // that router.
            var groupingData =
                _cacheController.ConfigureRouters(
                    router);
            return
                new FamilyDescriptionRouterWrapper<FamilyFacadeWithPossibleUntrackedIndirectDependencies<TFamilyFacade>>(
                    groupingData);
        }
    }
}
