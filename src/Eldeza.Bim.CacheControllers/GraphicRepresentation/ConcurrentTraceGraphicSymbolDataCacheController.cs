/*
 * Builds the cached data for trace graphic symbol families. Two routers supply the families: view
 * families from all products, and view families from view templates that subscribe on every
 * instance family. CreateData resolves the family facade through the repository. It then links the
 * result to the product instance data and the bound product instance data of the family's hidden
 * object and to the family's grip groups, and copies the line type, offset points and
 * transformation. The product instance cache access arrives through OnCacheCreated, and CreateData
 * throws until it has been set.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;

// ReSharper disable once CheckNamespace
namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

[FamilyDataCacheController]
    public sealed class ConcurrentTraceGraphicSymbolDataCacheController
        : IConcurrentFamilyDataCacheController<ITraceGraphicSymbol, ITraceGraphicSymbolData>,
          IConcurrentDependentCacheCreatedListener<IProductInstanceData>
    {
        private readonly IConcurrentRepository _repository;
        private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
        private readonly IConcurrentCacheAccess<IBoundProductInstanceData> _boundProductInstanceDataCacheAccess;

        /// <summary>
        /// Assigned only by OnCacheCreated and null until that call.
        /// </summary>
        private IConcurrentCacheAccess<IProductInstanceData> _productInstanceDataCacheAccess;

        #region Constructors

        public ConcurrentTraceGraphicSymbolDataCacheController(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
                                                    IConcurrentRepository repository,
                                                   IConcurrentCacheAccess<IBoundProductInstanceData> boundProductInstanceDataCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(boundProductInstanceDataCacheAccess);
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);

            _gripGroupDataCacheController = gripGroupDataCacheController;
            _repository = repository;
            _boundProductInstanceDataCacheAccess = boundProductInstanceDataCacheAccess;
        }

        #endregion


        public SubscriberPriority Priority => SubscriberPriority.HighPriority;



        public ITraceGraphicSymbolData CreateData(FamilyFacadeWithPossibleUntrackedIndirectDependencies<ITraceGraphicSymbol> data)
        {
            // Throws when OnCacheCreated has not run, because the hidden object's entry is looked
            // up in this cache.
            Guard.ThrowIf.Field.IsNull(_productInstanceDataCacheAccess);

            // The facade is obtained through ActualFacadeProvider with the repository, and every
            // later read uses this result rather than data.
            var family = ActualFacadeProvider.GetFacade(data, _repository);
            // The product instance entry and the bound product instance entry below both use the
            // hidden object id as their key. The symbol therefore shares the entries that the
            // hidden object's own instance data uses.
            var hiddenProductInstanceDataCacheEntry = _productInstanceDataCacheAccess.GetOrAddDataCacheEntry(family.HiddenObjectId.AsUntyped());
            // Grip groups here are keyed on the family id and have no context id check.
            var gripGroupCacheEntries = _gripGroupDataCacheController.GetOrAddCacheEntries(family.FamilyId);
            var boundProductInstanceCacheEntry = _boundProductInstanceDataCacheAccess.GetOrAddDataCacheEntry(family.HiddenObjectId.AsUntyped());

            return new TraceGraphicSymbolData(gripGroupCacheEntries,
                                              boundProductInstanceCacheEntry,
                                              hiddenProductInstanceDataCacheEntry,
                                              family.LineType,
                                              family.OffsetPoints,
                                              family.Transformation);
        }

        /// <summary>
        /// Both routers go into one constant list, so a family matched by either of them reaches
        /// CreateData.
        /// </summary>
        public ConstantList<IFamilyDescriptionRouter<FamilyFacadeWithPossibleUntrackedIndirectDependencies<ITraceGraphicSymbol>>> ConfigureRouters(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);

            return ConstantList.Create(router.ForViewFamiliesFromAllProducts<ITraceGraphicSymbol>(),
                                       router.ForViewFamiliesFromViewTemplateWithSubscriptionOnEveryInstanceFamily<ITraceGraphicSymbol>());
        }

        /// <summary>
        /// Stores the product instance cache access once that cache has been created, which allows
        /// CreateData to run.
        /// </summary>
        public void OnCacheCreated(IConcurrentCacheAccess<IProductInstanceData> cacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(cacheAccess);

            _productInstanceDataCacheAccess = cacheAccess;
        }
    }
