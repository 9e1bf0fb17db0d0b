/*
 * Builds the cached product instance data for each top-level product instance described for
 * graphics drawing. The data gathers cache entries keyed on the instance id, its space graphic
 * model, its drawable families and its nested instance ids. ConfigureRouter decides which
 * descriptions reach CreateData and wraps each one together with its nested ids. The cache access
 * for product instance data arrives later through OnCacheCreated, and CreateData throws until
 * then, because nested instances are looked up in that same cache. Grip groups are attached only
 * when the instance id has an empty context id.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Prisarix.Extensions;

// ReSharper disable once CheckNamespace
namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

    [ProductInstanceDataCacheController]
    internal sealed class ConcurrentProductInstanceDataCacheController
        : IConcurrentProductInstanceCacheController<InstanceDescriptionForGraphicsDrawingWithNestedInstanceIds, IProductInstanceData>,
          IConcurrentDependentCacheCreatedListener<IProductInstanceData>
    {
        #region Fields

        private readonly IConcurrentCacheAccess<ISpaceGraphicModel> _spaceGraphicFamilyCacheAccess;
        private readonly IConcurrentPredefinedDrawableFamilyDataCacheController _predefinedDrawableFamilyDataCacheController;
        private readonly IConcurrentCacheAccess<CenteredTraceAxis> _centeredTraceAxisCacheAccess;
        private readonly IConcurrentGripGroupDataCacheController _gripGroupDataCacheController;
        private readonly IConcurrentCacheAccess<ICurrentSystemData> _systemDataCacheAccess;
        private readonly IConcurrentCacheAccess<IColorByVelocityData> _colorByVelocityDataCacheAccess;
        private readonly IConcurrentCacheAccess<IProductInstanceVisibilityData> _visibilityDataCacheAccess;

        /// <summary>
        /// Points at the cache this controller fills itself. It is assigned only in OnCacheCreated,
        /// not in the constructor, so it stays null until the cache exists.
        /// </summary>
        private IConcurrentCacheAccess<IProductInstanceData> _productInstanceDataCacheAccess;

        #endregion

        #region Constructors

        public ConcurrentProductInstanceDataCacheController(
            IConcurrentCacheAccess<ISpaceGraphicModel> spaceGraphicFamilyCacheAccess,
            IConcurrentPredefinedDrawableFamilyDataCacheController predefinedDrawableFamilyDataCacheController,
            IConcurrentCacheAccess<CenteredTraceAxis> centeredTraceAxisCacheAccess,
            IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
            IConcurrentCacheAccess<ICurrentSystemData> systemDataCacheAccess,
            IConcurrentCacheAccess<IColorByVelocityData> colorByVelocityDataCacheAccess,
            IConcurrentCacheAccess<IProductInstanceVisibilityData> visibilityDataCacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(visibilityDataCacheAccess);
            Guard.ThrowIf.Argument.IsNull(colorByVelocityDataCacheAccess);
            Guard.ThrowIf.Argument.IsNull(spaceGraphicFamilyCacheAccess);
            Guard.ThrowIf.Argument.IsNull(predefinedDrawableFamilyDataCacheController);
            Guard.ThrowIf.Argument.IsNull(centeredTraceAxisCacheAccess);
            Guard.ThrowIf.Argument.IsNull(gripGroupDataCacheController);
            Guard.ThrowIf.Argument.IsNull(systemDataCacheAccess);

            _spaceGraphicFamilyCacheAccess = spaceGraphicFamilyCacheAccess;
            _predefinedDrawableFamilyDataCacheController = predefinedDrawableFamilyDataCacheController;
            _centeredTraceAxisCacheAccess = centeredTraceAxisCacheAccess;
            _gripGroupDataCacheController = gripGroupDataCacheController;
            _systemDataCacheAccess = systemDataCacheAccess;
            _colorByVelocityDataCacheAccess = colorByVelocityDataCacheAccess;
            _visibilityDataCacheAccess = visibilityDataCacheAccess;
        }

        #endregion

        public SubscriberPriority Priority => SubscriberPriority.HighPriority;

        public IProductInstanceData CreateData(InstanceDescriptionForGraphicsDrawingWithNestedInstanceIds data)
        {
            // Throws when OnCacheCreated has not yet run, since the nested lookups below need this
            // cache access.
            Guard.ThrowIf.Field.IsNull(_productInstanceDataCacheAccess);

            var descriptionDto = data.InstanceDescription;
            var spaceCacheEntry = _spaceGraphicFamilyCacheAccess.GetOrAddDataCacheEntry(descriptionDto.SpaceGraphicModelPresence.Id.AsUntyped());
            // Each nested id gets or adds an entry in this controller's own cache, so nested
            // instances get product instance data of their own. ToList runs these lookups now, in
            // id order; two nested ids yield two entries.
            var nestedProductInstanceCacheEntries = data.NestedInstanceIds
                                                        .Select(id => _productInstanceDataCacheAccess.GetOrAddDataCacheEntry(id.AsUntyped()))
                                                        .ToList();
            var instanceVisibilityCacheEntry = _visibilityDataCacheAccess.GetOrAddDataCacheEntry(descriptionDto.Id.AsUntyped());
            // Families for which the drawable family controller returns null are dropped. The
            // sequence is lazy and is only enumerated by the ToList call in the constructor
            // arguments below.
            var graphicRepresentationCacheEntries = GetGraphicRepresentations(descriptionDto.DrawableFamilies.Select(f => f.Id));
            var gripGroupCacheEntries = GetGripGroups(descriptionDto.Id);
            // The centered trace axis entry is wrapped in a one-element array.
            var centeredTraceAxisCacheEntries = new[] { _centeredTraceAxisCacheAccess.GetOrAddDataCacheEntry(descriptionDto.Id.AsUntyped()) };
            var systemCacheEntries = _systemDataCacheAccess.GetOrAddDataCacheEntry(descriptionDto.Id.AsUntyped());
            var colorByVelocityCacheEntries = _colorByVelocityDataCacheAccess.GetOrAddDataCacheEntry(descriptionDto.Id.AsUntyped());

            return new ProductInstanceData(
                spaceCacheEntry,
                nestedProductInstanceCacheEntries,
                instanceVisibilityCacheEntry,
                graphicRepresentationCacheEntries.ToList(),
                gripGroupCacheEntries,
                centeredTraceAxisCacheEntries,
                systemCacheEntries,
                    colorByVelocityCacheEntries);
        }

        /// <summary>
        /// The router takes any product, keeps only its top instances that are drawing
        /// descriptions, and selects them lightweight by id. Each result is wrapped from
        /// data.Item2.Item2 and data.Item1, in that order, into the type that CreateData reads.
        /// </summary>
        public IInstanceDescriptionRouter<InstanceDescriptionForGraphicsDrawingWithNestedInstanceIds> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
        {
            Guard.ThrowIf.Argument.IsNull(router);

            return router.ForProducts<IAnyProductDescription>()
                         .ForInstances<IInstanceDescriptionForGraphicsDrawing>()
                         .With(selector => selector.SelectTopInstances<IInstanceDescriptionForGraphicsDrawing>()
                                                   .SelectLightweight(drawing => drawing.Id))
                         .Select(data => new InstanceDescriptionForGraphicsDrawingWithNestedInstanceIds(data.Item2.Item2, data.Item1));
        }

        /// <summary>
        /// Called once the product instance data cache has been created. CreateData depends on this
        /// call having happened first.
        /// </summary>
        public void OnCacheCreated(IConcurrentCacheAccess<IProductInstanceData> cacheAccess)
        {
            Guard.ThrowIf.Argument.IsNull(cacheAccess);

            _productInstanceDataCacheAccess = cacheAccess;
        }

        /// <summary>
        /// SelectNotNull skips the ids whose lookup yields null, so the result can hold fewer
        /// entries than there are family ids.
        /// </summary>
        private IEnumerable<IDataCacheEntry<IDrawableFamilyData>> GetGraphicRepresentations(IEnumerable<FamilyId> drawableFamilyIds)
        {
            return drawableFamilyIds.SelectNotNull(id => _predefinedDrawableFamilyDataCacheController.GetOrAddDataCacheEntry(id));
        }

        /// <summary>
        /// An instance with a non-empty context id gets an empty array, and the grip group
        /// controller is not asked. For example, an id with an empty context returns whatever grip
        /// group entries the controller gets or adds for it, while any other id returns zero
        /// entries.
        /// </summary>
        private IReadOnlyList<IDataCacheEntry<GripGroup>> GetGripGroups(ProductInstanceId productInstanceId)
        {
            if (!productInstanceId.ContextId.IsEmpty())
                return Array.Empty<IDataCacheEntry<GripGroup>>();

            return _gripGroupDataCacheController.GetOrAddCacheEntries(productInstanceId);
        }
    }
