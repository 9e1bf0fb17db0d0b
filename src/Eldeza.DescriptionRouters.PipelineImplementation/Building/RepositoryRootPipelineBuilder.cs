/*
 * Assembles a graph of calculation blocks that answer repository queries, such as which products
 * exist, which instances a product holds, and which families and descriptions belong to an object.
 * The constructor registers a root None block and every core provider block at above-normal
 * priority, and each core provider other than the events block depends on that repository events
 * block, either directly or through other providers. Public getters return these registrations.
 * Per-type getters create description and per-facade blocks on first request and cache them in
 * dictionaries. Select, Where, Do and similar calls are forwarded to a builder rooted on the None
 * block, and BuildPipeline comes last: it adds the family attaching applier, builds the pipeline
 * and wraps it in a controller.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.Core.Container.Attributes;
using Eldeza.Container;
using IRegistration = Eldeza.Pipeline.Building.IRegistration;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Pipeline.BasicBlocks;

using AllFamiliesOfProductDictionary = System.Collections.Immutable.ImmutableDictionary<Eldeza.ModelsRepository.DataProvider.FamilyFacadeId, Eldeza.Pipeline.BimBlocks.FamiliesImmutableCollection>;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
    /// <summary>
    /// One builder is created for each request within the application lifetime scope, so each one
    /// owns a separate pipeline and registration caches.
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class RepositoryRootPipelineBuilder : IRepositoryRootPipelineBuilder, IRepositoryDescriptionRouterWithNoneData, IRepositoryDescriptionRouter<None>, IDescriptionBlockStorage
    {
        /// <summary>
        /// Every block this class registers goes through this builder. BuildPipeline calls Build on
        /// it once all registrations are done.
        /// </summary>
        private readonly IPipelineBuilder _pipelineBuilder;

        /// <summary>
        /// This dictionary and the per-facade dictionaries below are plain, not concurrent.
        /// Registration is expected to happen on one thread while the pipeline is being built.
        /// </summary>
        private readonly Dictionary<Type, IRegistration> _createdDescriptionRouters = new Dictionary<Type, IRegistration>();

        /// <summary>
        /// Used once, at the end of BuildPipeline, to turn the built pipeline, the events
        /// registration and the externally invalidated blocks into the controller returned to the
        /// caller.
        /// </summary>
        private readonly IFactory<IPipelineController, IRegistration<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>>, IExternallyInvalidatedRegistrationsStorage, IConcurrentRepositoryPipelineController> _repositoryPipelineControllerFactory;

        /// <summary>
        /// Only From uses this cache. It receives this instance, so any router it prepares resolves
        /// its providers through the getters of this builder.
        /// </summary>
        private readonly IConcurrentRouterProviderPreparedDataCache _routerProviderPreparedDataCache;

        /// <summary>
        /// Passed into the description and family providers.
        /// CreateFacadeEvenIfNotAttachedProviderRegistration also uses it directly to look up the
        /// predefined transient family id of a facade type.
        /// </summary>
        private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;

        /// <summary>
        /// Handed only to the two blocks that list instances inside a product or inside an
        /// instance.
        /// </summary>
        private readonly IInnerInstancesProvider _innerInstancesProvider;

        /// <summary>
        /// Handed to the instances-of-product, prototype-count and instance-in-instance blocks as a
        /// plain constructor argument, not as a declared pipeline dependency.
        /// </summary>
        private readonly IInstancesAffectedByModelsProvider _instancesAffectedByModelsProvider;

        /// <summary>
        /// Most event-driven providers receive this repository next to their events dependency, and
        /// the family attaching applier receives it too.
        /// </summary>
        private readonly IConcurrentRepository _repository;

        /// <summary>
        /// Used only in RegisterFamilyAttachingBlock, where it is passed to WithFamilyAttaching for
        /// each attacher.
        /// </summary>
        private readonly IConcurrentSingleAttachingFamilyPendingChangesStorageFactory _pendingChangesStorageFactory;

        /// <summary>
        /// Created in the constructor from the same pipeline builder. It is shared by the
        /// None-rooted builder, the family attaching wrappers and the select chain in
        /// CreateFacadeEvenIfNotAttachedProviderRegistration.
        /// </summary>
        private readonly CalculationBlockStorage _calculationBlockStorage;

        /// <summary>
        /// ForProducts, With, Select, Where, Do and OnDataStopSatisfying on this root router are
        /// all forwarded here, so each of their chains starts from the None select block made in
        /// the constructor.
        /// </summary>
        private readonly RepositoryPipelineBuilder<None> _noneBuilder;

        /// <summary>
        /// Passed to both facade provider blocks and to the full product-instance description
        /// provider, never declared as a pipeline dependency.
        /// </summary>
        private readonly IConcurrentTransientFamilyIdentificationService _transientFamilyIdentificationService;

        /// <summary>
        /// Holds blocks that are invalidated by outside notifiers instead of by pipeline
        /// dependencies. It is handed to the controller in BuildPipeline.
        /// </summary>
        private readonly ExternallyInvalidatedRegistrationsStorage _externallyInvalidatedRegistrationsStorage = new ExternallyInvalidatedRegistrationsStorage();

        /// <summary>
        /// Shared by several blocks so they observe the same family changes for product instances.
        /// </summary>
        private readonly ProductInstanceFamiliesChangesJournal _productInstanceFamiliesChangesJournal = new ProductInstanceFamiliesChangesJournal();

        /// <summary>
        /// Keyed by facade type, so each facade gets exactly one registration no matter how many
        /// callers request it.
        /// </summary>
        private readonly Dictionary<Type, IRegistration<IConcurrentProductFamilyIdsProvider, ModelId, IReadOnlyCollection<FamilyId>>> _productFamiliesProviderRegistrations = new Dictionary<Type, IRegistration<IConcurrentProductFamilyIdsProvider, ModelId, IReadOnlyCollection<FamilyId>>>();

        /// <summary>
        /// Per facade type, the families of a product instance. The block created for an entry also
        /// depends on the matching entry in the product families dictionary above.
        /// </summary>
        private readonly Dictionary<Type, IRegistration<IConcurrentProductInstanceFamilyIdsProvider, ProductInstanceId, IReadOnlyCollection<FamilyId>>> _productInstanceFamiliesProviderRegistrations = new Dictionary<Type, IRegistration<IConcurrentProductInstanceFamilyIdsProvider, ProductInstanceId, IReadOnlyCollection<FamilyId>>>();

        /// <summary>
        /// Per facade type, the families attached to a product instance. These are built on the
        /// all-attached-families block and the schema.
        /// </summary>
        private readonly Dictionary<Type, IRegistration<IConcurrentProductInstanceAttachedFamilyIdsProvider, ProductInstanceId, IReadOnlyCollection<FamilyId>>> _productInstanceAttachedFamiliesProviderRegistrations = new Dictionary<Type, IRegistration<IConcurrentProductInstanceAttachedFamilyIdsProvider, ProductInstanceId, IReadOnlyCollection<FamilyId>>>();

        /// <summary>
        /// Per facade type, the families of a view. Values are stored under the non-generic
        /// interface and cast back in GetFamiliesOfViewProviderRegistration.
        /// </summary>
        private readonly Dictionary<Type, IRegistration<IConcurrentViewFamilyIdsProvider, RepositoryObjectId, IReadOnlyCollection<FamilyId>>> _viewFamiliesProviderRegistrations = new Dictionary<Type, IRegistration<IConcurrentViewFamilyIdsProvider, RepositoryObjectId, IReadOnlyCollection<FamilyId>>>();

        /// <summary>
        /// The values are stored as the untyped IRegistration.
        /// GetFacadeEvenIfNotAttachedProviderRegistration casts them back using the facade type
        /// key.
        /// </summary>
        private readonly Dictionary<Type, IRegistration> _facadeEvenIfNotAttachedProviderRegistrations = new Dictionary<Type, IRegistration>();

        /// <summary>
        /// Collected until BuildPipeline, where they all become dependencies of one applier block.
        /// </summary>
        private readonly List<IRegistration<IConcurrentFamilyAttacher, ProductInstanceId, IAttachableFamilyProcessingContext>> _attachers = new List<IRegistration<IConcurrentFamilyAttacher, ProductInstanceId, IAttachableFamilyProcessingContext>>();

        /// <summary>
        /// The Lazy fields from here down hold the core registrations. Each is filled by its Create
        /// method and forced in the constructor, so every later read of Value returns the same
        /// registration without registering anything new.
        /// </summary>
        private readonly Lazy<IRegistration<IConcurrentFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>>> _familyFacadeProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentAttachedFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>>> _attachedFamilyFacadeProviderRegistration;

        /// <summary>
        /// The events block passed to the controller factory in BuildPipeline. Every other Lazy
        /// provider here declares it, directly or through another provider.
        /// </summary>
        private readonly Lazy<IRegistration<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>>> _eventsProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentAllFamiliesIdsOfProductProvider, ModelId, AllFamiliesOfProductDictionary>> _productFamiliesProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentFamilyIdProvider, RepositoryObjectId, FamilyFacadeId>> _familyIdProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentFamilyTypeProvider, RepositoryObjectId, Type>> _familyTypeProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentModelIdToRepositoryObjectIdProvider, ModelId, RepositoryObjectId>> _modelIdToRepositoryObjectIdProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentViewFamiliesProvider, RepositoryObjectId, AllFamiliesOfProductDictionary>> _viewFamiliesProviderRegistration;

        /// <summary>
        /// Feeds the full product-instance description provider, which declares it as a taggable
        /// dependency.
        /// </summary>
        private readonly Lazy<IRegistration<IConcurrentFamiliesForProductInstanceProvider, ProductInstanceId, FamiliesInElementDictionary>> _familiesForProductInstanceProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentViewOfFamilyProvider, RepositoryObjectId, Optional<RepositoryObjectId>>> _viewOfFamilyProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>> _productOfInstanceProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentInstancesOfProductProvider, ModelId, HashSet<ProductInstanceId>>> _instancesOfProductProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentProductsInRepositoryProvider, None, IReadOnlyCollection<ModelId>>> _productsInRepositoryProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentViewsOfProductProvider, ModelId, IReadOnlyCollection<RepositoryObjectId>>> _viewsInProductProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentNestedInstancesOfProductProvider, ModelId, NestedInstancesGroupedByProduct>> _nestedInstancesOfProductProviderRegistration;

        /// <summary>
        /// Holds the top-instances-of-product registration. The instance providers declare it next
        /// to the nested-instances and prototype-count blocks.
        /// </summary>
        private readonly Lazy<IRegistration<IConcurrentTopInstancesOfProductProvider, ModelId, ConstantList<RepositoryObjectId>>> _productBackwardReferencesProviderRegistration;

        /// <summary>
        /// Keyed by product instance with a nullable uint result. It is a dependency of the
        /// instances-of-product block and of three of the four instances-inside blocks; top
        /// instances inside a product does not use it.
        /// </summary>
        private readonly Lazy<IRegistration<IConcurrentPrototypeCountProvider, ProductInstanceId, uint?>> _prototypeCountProviderRegistration;

        private readonly Lazy<IRegistration<IConcurrentInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>>> _instancesInProductProvider;

        private readonly Lazy<IRegistration<IConcurrentTopInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>>> _topInstancesInProductProvider;

        private readonly Lazy<IRegistration<IConcurrentInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>> _instancesInInstanceProvider;

        private readonly Lazy<IRegistration<IConcurrentTopInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>> _topInstancesInInstanceProvider;

        private readonly Lazy<IRegistration<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider, ProductInstanceId, AllFamiliesOfProductDictionary>> _attachedFamiliesProviderRegistration;

        /// <summary>
        /// Stores the shared services, then registers the root None block and every core provider
        /// before returning. A caller therefore always receives a builder whose core graph is
        /// already in place.
        /// </summary>
        public RepositoryRootPipelineBuilder(IPipelineBuilder pipelineBuilder,
            IFactory<IPipelineController, IRegistration<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>>, IExternallyInvalidatedRegistrationsStorage, IConcurrentRepositoryPipelineController> repositoryPipelineControllerFactory,
                                             IConcurrentRouterProviderPreparedDataCache routerProviderPreparedDataCache,
                                             IConcurrentFamilyFacadeSchema familyFacadeSchema,
                                             IInnerInstancesProvider innerInstancesProvider,
                                             IInstancesAffectedByModelsProvider instancesAffectedByModelsProvider,
                                             IConcurrentRepository repository,
                                             IConcurrentSingleAttachingFamilyPendingChangesStorageFactory pendingChangesStorageFactory,
                                             IConcurrentTransientFamilyIdentificationService transientFamilyIdentificationService)
        {
            // All arguments are checked before any field is set or anything is registered, so a
            // null argument throws without touching the pipeline builder.
            Guard.ThrowIf.Argument.IsNull(transientFamilyIdentificationService, nameof(transientFamilyIdentificationService));
            Guard.ThrowIf.Argument.IsNull(instancesAffectedByModelsProvider, nameof(instancesAffectedByModelsProvider));
            Guard.ThrowIf.Argument.IsNull(pendingChangesStorageFactory, nameof(pendingChangesStorageFactory));
            Guard.ThrowIf.Argument.IsNull(repositoryPipelineControllerFactory, nameof(repositoryPipelineControllerFactory));
            Guard.ThrowIf.Argument.IsNull(innerInstancesProvider, nameof(innerInstancesProvider));
            Guard.ThrowIf.Argument.IsNull(routerProviderPreparedDataCache, nameof(routerProviderPreparedDataCache));
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
            Guard.ThrowIf.Argument.IsNull(pipelineBuilder, nameof(pipelineBuilder));

            // Plain field copies; none of these services is called here.
            _pipelineBuilder = pipelineBuilder;
            _repositoryPipelineControllerFactory = repositoryPipelineControllerFactory;
            _routerProviderPreparedDataCache = routerProviderPreparedDataCache;
            _familyFacadeSchema = familyFacadeSchema;
            _innerInstancesProvider = innerInstancesProvider;
            _instancesAffectedByModelsProvider = instancesAffectedByModelsProvider;
            _repository = repository;
            _pendingChangesStorageFactory = pendingChangesStorageFactory;
            _transientFamilyIdentificationService = transientFamilyIdentificationService;

            // Must exist before the None builder is created, because that builder receives it as
            // its calculation block storage.
            _calculationBlockStorage = new CalculationBlockStorage(_pipelineBuilder);

            // Registrations made from here on are high priority, so every core provider forced
            // below is registered as high priority. Callers can lower the level later through
            // SetRegistrationsPriority, and that only affects blocks registered after the call.
            _pipelineBuilder.SetRegistrationsPriority(BlockPriority.AboveNormal);

            // This select block passes None through as Optional<None>. It is the root that
            // _noneBuilder chains Select, Where and Do onto for this router.
            var nonImpuredRegistration = _pipelineBuilder
                                            .RegisterBlock<IConcurrentCalculationBlock<None, Optional<None>>, None, Optional<None>>(_ =>
                                                new ConcurrentSelectBlock<None, Optional<None>>(none => none));

            // This builder receives this instance as the description block storage, so chained
            // routers resolve providers through the getters below.
            _noneBuilder = new RepositoryPipelineBuilder<None>(nonImpuredRegistration, _calculationBlockStorage, this);

            // All Lazy fields are assigned before any of them is forced. The Create methods read
            // each other's Value, and that only works once every field is set. Assigning and
            // forcing in one step could read a field that is still null.
            _modelIdToRepositoryObjectIdProviderRegistration = Lazy.From(CreateModelIdToRepositoryObjectIdProviderRegistration);

            _productsInRepositoryProviderRegistration = Lazy.From(CreateProductsInRepositoryProviderRegistration);

            _viewOfFamilyProviderRegistration = Lazy.From(CreateViewOfFamilyProviderRegistration);

            _productOfInstanceProviderRegistration = Lazy.From(CreateProductOfInstancesProviderRegistration);

            _instancesOfProductProviderRegistration = Lazy.From(CreateInstancesOfProductProviderRegistration);

            _viewFamiliesProviderRegistration = Lazy.From(CreateViewFamiliesProviderRegistration);

            _productFamiliesProviderRegistration = Lazy.From(CreateProductFamiliesProviderRegistration);

            _familyFacadeProviderRegistration = Lazy.From(CreateFamilyFacadeProviderRegistration);

            _attachedFamilyFacadeProviderRegistration = Lazy.From(CreateAttachedFamilyFacadeProviderRegistration);

            _familyIdProviderRegistration = Lazy.From(CreateFamilyIdProviderRegistration);

            _familyTypeProviderRegistration = Lazy.From(CreateFamilyTypeProviderRegistration);

            _eventsProviderRegistration = Lazy.From(CreateRepositoryEventsBlockRegistration);

            _viewsInProductProviderRegistration = Lazy.From(CreateViewsInProductProviderRegistration);

            _instancesInProductProvider = Lazy.From(CreateInstancesInProductProviderRegistration);

            _topInstancesInProductProvider = Lazy.From(CreateTopInstancesInProductProviderRegistration);

            _instancesInInstanceProvider = Lazy.From(CreateInstancesInInstanceProviderRegistration);

            _topInstancesInInstanceProvider = Lazy.From(CreateTopInstancesInInstanceProviderRegistration);

            _attachedFamiliesProviderRegistration = Lazy.From(CreateAttachedFamiliesProviderRegistration);

            _nestedInstancesOfProductProviderRegistration = Lazy.From(CreateNestedInstancesOfProductProviderRegistration);

            _productBackwardReferencesProviderRegistration = Lazy.From(CreateProductBackwardReferencesProviderRegistration);

            _prototypeCountProviderRegistration = Lazy.From(CreatePrototypeCountProviderRegistration);

            _familiesForProductInstanceProviderRegistration = Lazy.From(CreateFamiliesForProductInstanceProviderRegistration);

            // Forcing every core registration here makes all of them exist before any caller
            // registers its own blocks, and while the priority is still HighPriority. Any provider
            // added to this list must also be forced here, or it gets whatever priority is current
            // the first time something asks for it.
            _ = _modelIdToRepositoryObjectIdProviderRegistration.Value;
            // The forcing order does not have to follow the dependency order. When a Create method
            // reads another field's Value, that registration is created at that point, and its own
            // forcing line later just returns it.
            _ = _productsInRepositoryProviderRegistration.Value;
            _ = _viewOfFamilyProviderRegistration.Value;
            _ = _productOfInstanceProviderRegistration.Value;
            _ = _instancesOfProductProviderRegistration.Value;
            _ = _viewFamiliesProviderRegistration.Value;
            _ = _productFamiliesProviderRegistration.Value;
            _ = _familyFacadeProviderRegistration.Value;
            _ = _attachedFamilyFacadeProviderRegistration.Value;
            _ = _familyIdProviderRegistration.Value;
            _ = _familyTypeProviderRegistration.Value;
            _ = _eventsProviderRegistration.Value;
            _ = _viewsInProductProviderRegistration.Value;
            _ = _instancesInProductProvider.Value;
            _ = _topInstancesInProductProvider.Value;
            _ = _instancesInInstanceProvider.Value;
            _ = _topInstancesInInstanceProvider.Value;
            _ = _attachedFamiliesProviderRegistration.Value;
            _ = _nestedInstancesOfProductProviderRegistration.Value;
            _ = _productBackwardReferencesProviderRegistration.Value;
            _ = _prototypeCountProviderRegistration.Value;
            _ = _familiesForProductInstanceProviderRegistration.Value;
        }

        /// <summary>
        /// Changes the level used for blocks registered afterward. The core providers were
        /// registered in the constructor at AboveNormal and keep that level. Description,
        /// per-facade and facade-even-if-not-attached blocks created later on demand, and the
        /// applier added in BuildPipeline, take whatever level is current at that time. For
        /// example, after SetRegistrationsPriority(LowPriority), the first
        /// GetViewDescriptionProviderBlockRegistration&lt;T&gt; call for a new T registers its
        /// block at BelowNormal.
        /// </summary>
        public void SetRegistrationsPriority(SubscriberPriority priority)
        {
            // Maps the subscriber-level priority onto the pipeline's block priority. Any value
            // outside the three known members throws instead of silently picking a default.
            _pipelineBuilder.SetRegistrationsPriority(priority switch
            {
                SubscriberPriority.LowPriority => BlockPriority.BelowNormal,
                SubscriberPriority.NormalPriority => BlockPriority.Normal,
                SubscriberPriority.HighPriority => BlockPriority.AboveNormal,
                _ => throw new ArgumentOutOfRangeException(nameof(priority), priority, null)
            });
        }

        /// <summary>
        /// There is no argument to check. Because the chain starts from the None root, the router's
        /// data is a tuple of None and the product description.
        /// </summary>
        public IProductDescriptionRouter<(None, TProductData)> ForProducts<TProductData>() where TProductData : class, IProductDescription
        {
            return _noneBuilder.ForProducts<TProductData>();
        }

        /// <summary>
        /// In the returned router's data, the additional items collected through the selector are
        /// paired with the None from the root block.
        /// </summary>
        public IRepositoryDescriptionRouter<(IReadOnlyCollection<TAdditionalData> additionalData, None data)> With<TAdditionalData>(Func<IRepositoryContentSelector, IProductContentSelector<TAdditionalData>> selector)
        {
            // The arguments are checked here as well as in the inner builder, so the exception
            // names this method's parameter.
            Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

            return _noneBuilder.With(selector);
        }

        /// <summary>
        /// Forwarded unchanged, so the selector is applied to the None that flows out of the root
        /// select block.
        /// </summary>
        public IRepositoryDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<None, TSelectedData> selector)
        {
            Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

            return _noneBuilder.Select(selector);
        }

        /// <summary>
        /// Same forwarding as Select, but into the lightweight variant of the inner builder.
        /// </summary>
        public IRepositoryDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<None, TSelectedData> selector)
        {
            Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

            return _noneBuilder.SelectLightweight(selector);
        }

        /// <summary>
        /// The result stays typed as None because Where filters the data without changing it.
        /// </summary>
        public IRepositoryDescriptionRouter<None> Where(Func<None, bool> predicate)
        {
            Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

            return _noneBuilder.Where(predicate);
        }

        /// <summary>
        /// Same forwarding as Where, but into the lightweight variant.
        /// </summary>
        public IRepositoryDescriptionRouter<None> WhereLightweight(Func<None, bool> predicate)
        {
            Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

            return _noneBuilder.WhereLightweight(predicate);
        }

        /// <summary>
        /// Do returns nothing, so nothing can be chained after the action on this None chain.
        /// </summary>
        public void Do(Action<None> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            _noneBuilder.Do(action);
        }

        /// <summary>
        /// Forwarded to the inner builder after the same null check the other forwarding methods
        /// use.
        /// </summary>
        public void OnDataStopSatisfying(Action action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));

            _noneBuilder.OnDataStopSatisfying(action);
        }

        public TDescriptionRouter From<TRouterProvider, TDescriptionRouter>() where TRouterProvider : IRouterProvider<TDescriptionRouter>
        {
            // The prepared router for each provider type is cached, so repeated From calls reuse
            // what the provider built from this instance.
            return _routerProviderPreparedDataCache.GetOrAdd<TRouterProvider, TDescriptionRouter>(this);
        }

        /// <summary>
        /// If both arguments are null, the notifier check runs first, so the exception names
        /// notifier.
        /// </summary>
        public void RegisterExternallyInvalidatedBlock<TInput, TOutput>(IRegistration<IConcurrentCalculationBlock<TInput, TOutput>, TInput, TOutput> registration, IDescriptionNotifier<TInput> notifier)
        {
            Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
            Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));

            // These blocks are not registered with the pipeline builder here. They are only
            // recorded, and the controller receives them in BuildPipeline.
            _externallyInvalidatedRegistrationsStorage.AddRegistration(registration, notifier);
        }

        /// <summary>
        /// Returns the registration forced in the constructor. Every call returns the same object
        /// and registers nothing.
        /// </summary>
        public IRegistration<IConcurrentProductsInRepositoryProvider, None, IReadOnlyCollection<ModelId>> GetProductsInRepositoryProviderRegistration()
        {
            return _productsInRepositoryProviderRegistration.Value;
        }

        /// <summary>
        /// Returns the mapping that the product description providers also declare as a dependency.
        /// </summary>
        public IRegistration<IConcurrentModelIdToRepositoryObjectIdProvider, ModelId, RepositoryObjectId> GetModelIdToRepositoryObjectIdProviderRegistration()
        {
            return _modelIdToRepositoryObjectIdProviderRegistration.Value;
        }

        /// <summary>
        /// Backed by the field named for views in product. It returns the same cached registration
        /// on every call.
        /// </summary>
        public IRegistration<IConcurrentViewsOfProductProvider, ModelId, IReadOnlyCollection<RepositoryObjectId>> GetViewsOfProductProviderRegistration()
        {
            return _viewsInProductProviderRegistration.Value;
        }

        /// <summary>
        /// Returns the full instances-inside-product block. The family attaching applier and the
        /// per-facade instance families blocks declare it too.
        /// </summary>
        public IRegistration<IConcurrentInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>> GetInstancesInProductProviderRegistration()
        {
            return _instancesInProductProvider.Value;
        }

        /// <summary>
        /// Returns the cached view-of-family block, which depends only on events and the
        /// repository.
        /// </summary>
        public IRegistration<IConcurrentViewOfFamilyProvider, RepositoryObjectId, Optional<RepositoryObjectId>> GetViewOfFamilyProviderRegistration()
        {
            return _viewOfFamilyProviderRegistration.Value;
        }

        /// <summary>
        /// Returns the facade-by-family-id block that all description providers declare.
        /// </summary>
        public IRegistration<IConcurrentFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>> GetFamilyFacadeProviderBlockRegistration()
        {
            return _familyFacadeProviderRegistration.Value;
        }

        /// <summary>
        /// Returns the attached facade block. The facade-even-if-not-attached chains are built on
        /// top of it.
        /// </summary>
        public IRegistration<IConcurrentAttachedFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>> GetAttachedFamilyFacadeProviderBlockRegistration()
        {
            return _attachedFamilyFacadeProviderRegistration.Value;
        }

        /// <summary>
        /// Maps the single None input to the model ids of all products. The family attaching
        /// applier declares it as a dependency.
        /// </summary>
        private IRegistration<IConcurrentProductsInRepositoryProvider, None, IReadOnlyCollection<ModelId>> CreateProductsInRepositoryProviderRegistration()
        {
            // Lightweight block: its only dependency is the repository events block, so its result
            // is recomputed from the repository whenever events arrive.
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentProductsInRepositoryProvider, None, IReadOnlyCollection<ModelId>>(
                context => new ConcurrentProductsInRepositoryProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository));
        }

        /// <summary>
        /// The first call for a description type registers a block and stores it under that type.
        /// Later calls return the stored registration and register nothing, whichever router asked.
        /// </summary>
        public IRegistration<IConcurrentProductDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>> GetProductDescriptionProviderBlockRegistration<TDescription>() where TDescription : class, IProductDescription
        {
            // One dictionary is shared by product, product-instance and view description
            // registrations, keyed only by the description type. The cast assumes a description
            // type is only ever requested through one of these three getters.
            return (IRegistration<IConcurrentProductDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>>)
                _createdDescriptionRouters.GetOrAdd(typeof(TDescription), () => CreateProductDescriptionProviderBlockRegistration<TDescription>());
        }

        /// <summary>
        /// Uses the same shared cache as the product getter. On the first request for TDescription,
        /// it registers either the empty lightweight block or the full one, depending on TryCreate.
        /// </summary>
        public IRegistration<IConcurrentProductInstanceDescriptionProvider<TDescription>, ProductInstanceId, Optional<TDescription>> GetProductInstanceDescriptionProviderBlockRegistration<TDescription>() where TDescription : class, IProductInstanceDescription
        {
            return (IRegistration<IConcurrentProductInstanceDescriptionProvider<TDescription>, ProductInstanceId, Optional<TDescription>>)
                _createdDescriptionRouters.GetOrAdd(typeof(TDescription), () => CreateProductInstanceDescriptionProviderBlockRegistration<TDescription>());
        }

        /// <summary>
        /// View descriptions use the same cache, keyed by TDescription alone.
        /// </summary>
        public IRegistration<IConcurrentViewDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>> GetViewDescriptionProviderBlockRegistration<TDescription>() where TDescription : class, IViewDescription
        {
            return (IRegistration<IConcurrentViewDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>>)
                _createdDescriptionRouters.GetOrAdd(typeof(TDescription), () => CreateViewDescriptionProviderBlockRegistration<TDescription>());
        }

        /// <summary>
        /// Resolves a product description for a repository object from the facade-by-family-id
        /// block, the all-families-of-product block, the model id to object id mapping and the
        /// family type block, plus the schema. Of these, only all-families-of-product is declared
        /// taggable. Every dependency registration read here was forced in the constructor.
        /// </summary>
        private IRegistration<IConcurrentProductDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>> CreateProductDescriptionProviderBlockRegistration<TDescription>() where TDescription : class, IProductDescription
        {
            return _pipelineBuilder
                        .RegisterBlock<IConcurrentProductDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>>(context =>
                            new ConcurrentProductDescriptionProvider<TDescription>(context.DeclareDependency(_familyFacadeProviderRegistration.Value),
                                                                                   context.DeclareTaggableDependency(_productFamiliesProviderRegistration.Value),
                                                                                   context.DeclareDependency(_modelIdToRepositoryObjectIdProviderRegistration.Value),
                                                                                   context.DeclareDependency(_familyTypeProviderRegistration.Value),
                                                                                   _familyFacadeSchema));
        }

        /// <summary>
        /// The view variant declares view families instead of product families. It takes the
        /// repository directly in place of the model id mapping.
        /// </summary>
        private IRegistration<IConcurrentViewDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>> CreateViewDescriptionProviderBlockRegistration<TDescription>() where TDescription : class, IViewDescription
        {
            return _pipelineBuilder
                        .RegisterBlock<IConcurrentViewDescriptionProvider<TDescription>, RepositoryObjectId, Optional<TDescription>>(context =>
                            new ConcurrentViewDescriptionProvider<TDescription>(context.DeclareDependency(_familyFacadeProviderRegistration.Value),
                                                                                context.DeclareTaggableDependency(_viewFamiliesProviderRegistration.Value),
                                                                                context.DeclareDependency(_familyTypeProviderRegistration.Value),
                                                                                _repository,
                                                                                _familyFacadeSchema));
        }

        private IRegistration<IConcurrentProductInstanceDescriptionProvider<TDescription>, ProductInstanceId, Optional<TDescription>> CreateProductInstanceDescriptionProviderBlockRegistration<TDescription>() where TDescription : class, IProductInstanceDescription
        {
            // Some description types declare no data. For those, a ready-made empty provider is
            // registered as a lightweight block with no dependencies instead of the full family
            // lookup.
            if (EmptyProductInstanceDescriptionProvider.TryCreate(out ConcurrentEmptyProductInstanceDescriptionProvider<TDescription>? emptyDescriptionProvider))
            {
                // TryCreate returned true, so the provider is not null here.
                return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentProductInstanceDescriptionProvider<TDescription>, ProductInstanceId, Optional<TDescription>>(_ => emptyDescriptionProvider!);
            }

            // On the full path, the families for the instance are declared taggable, and both
            // facade providers are declared as dependencies. The changes journal passed here is
            // the same object the attached-families and families-for-instance blocks receive.
            return _pipelineBuilder
                   .RegisterBlock<IConcurrentProductInstanceDescriptionProvider<TDescription>, ProductInstanceId, Optional<TDescription>>(context =>
                       new ConcurrentProductInstanceDescriptionProvider<TDescription>(context.DeclareTaggableDependency(_familiesForProductInstanceProviderRegistration.Value),
                                                                                      context.DeclareDependency(_familyFacadeProviderRegistration.Value),
                                                                                      context.DeclareDependency(_attachedFamilyFacadeProviderRegistration.Value),
                                                                                      context.DeclareDependency(_familyTypeProviderRegistration.Value),
                                                                                      _transientFamilyIdentificationService,
                                                                                      _familyFacadeSchema,
                                                                                      _productInstanceFamiliesChangesJournal));
        }

        /// <summary>
        /// The product description providers declare this mapping from model id to repository
        /// object id.
        /// </summary>
        private IRegistration<IConcurrentModelIdToRepositoryObjectIdProvider, ModelId, RepositoryObjectId> CreateModelIdToRepositoryObjectIdProviderRegistration()
        {
            // Depends only on the events block, so the mapping is refreshed after every batch of
            // repository events.
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentModelIdToRepositoryObjectIdProvider, ModelId, RepositoryObjectId>(
                context => new ConcurrentModelIdToRepositoryObjectIdProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository));
        }

        /// <summary>
        /// Returns an Optional&lt;RepositoryObjectId&gt; per repository object, read from the
        /// repository and tied to the events block.
        /// </summary>
        private IRegistration<IConcurrentViewOfFamilyProvider, RepositoryObjectId, Optional<RepositoryObjectId>> CreateViewOfFamilyProviderRegistration()
        {
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentViewOfFamilyProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(
                context => new ConcurrentViewOfFamilyProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository));
        }

        /// <summary>
        /// Registers the product-of-instance block. Most instance-related blocks below declare it
        /// as a dependency.
        /// </summary>
        private IRegistration<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>> CreateProductOfInstancesProviderRegistration()
        {
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>(
                context => new ConcurrentProductOfInstanceProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository));
        }

        private IRegistration<IConcurrentInstancesOfProductProvider, ModelId, HashSet<ProductInstanceId>> CreateInstancesOfProductProviderRegistration()
        {
            // Instance membership is derived from several structural providers plus the events
            // block. A change in nesting, backward references or prototype counts invalidates it.
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentInstancesOfProductProvider, ModelId, HashSet<ProductInstanceId>>(context =>
            {
                // Product-of-instance is also a dependency of the nested-instances and
                // top-instances-of-product blocks declared here. A change there therefore reaches
                // this block along several paths.
                return new ConcurrentInstancesOfProductProvider(
                    context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                    context.DeclareDependency(_nestedInstancesOfProductProviderRegistration.Value),
                    context.DeclareDependency(_productBackwardReferencesProviderRegistration.Value),
                    context.DeclareDependency(_prototypeCountProviderRegistration.Value),
                    context.DeclareDependency(_eventsProviderRegistration.Value),
                    _instancesAffectedByModelsProvider);
            });
        }

        /// <summary>
        /// Builds a dictionary from FamilyFacadeId to families for each view object. It uses the
        /// family id block alongside the events block and the repository.
        /// </summary>
        private IRegistration<IConcurrentViewFamiliesProvider, RepositoryObjectId, AllFamiliesOfProductDictionary> CreateViewFamiliesProviderRegistration()
        {
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentViewFamiliesProvider, RepositoryObjectId, AllFamiliesOfProductDictionary>(
                context => new ConcurrentViewFamiliesProvider(context.DeclareDependency(_eventsProviderRegistration.Value),
                                                              context.DeclareDependency(_familyIdProviderRegistration.Value),
                                                              _repository));
        }

        /// <summary>
        /// Created once per facade type through GetFamiliesOfProductProviderRegistration. Its
        /// result comes from the schema and the all-families-of-product block, which it declares
        /// taggable.
        /// </summary>
        private IRegistration<IConcurrentProductFamilyIdsProvider<TFacade>, ModelId, IReadOnlyCollection<FamilyId>> CreateProductFamilyProviderRegistration<TFacade>() where TFacade : IFamilyFacadeBase
        {
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentProductFamilyIdsProvider<TFacade>, ModelId, IReadOnlyCollection<FamilyId>>(
                context => new ConcurrentProductFamilyIdsProvider<TFacade>(_familyFacadeSchema, context.DeclareTaggableDependency(_productFamiliesProviderRegistration.Value))
                );
        }

        private IRegistration<IConcurrentProductInstanceFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>> CreateProductInstanceFamiliesProviderRegistration<TFacade>() where TFacade : class, IFamilyFacadeBase
        {
            // This Value is read eagerly, outside the context lambda. The per-facade product
            // family registration therefore exists before the block that depends on it is
            // registered.
            var productFamiliesProviderRegistration = GetFamiliesOfProductProviderRegistration<TFacade>();

            // Four dependencies: product of instance, instances of product, instances inside
            // product, and the per-facade product families for TFacade obtained just above.
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentProductInstanceFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>>(
                context => new ConcurrentProductInstanceFamilyIdsProvider<TFacade>(context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                                                                                   context.DeclareDependency(_instancesOfProductProviderRegistration.Value),
                                                                                   context.DeclareDependency(_instancesInProductProvider.Value),
                                                                                   context.DeclareDependency(productFamiliesProviderRegistration))
                );
        }

        /// <summary>
        /// Attached families for a facade come from the instance's product and the
        /// all-attached-families block, together with the schema. Unlike the instance families
        /// variant, it does not go through a per-facade product block.
        /// </summary>
        private IRegistration<IConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>> CreateProductInstanceAttachedFamiliesProviderRegistration<TFacade>() where TFacade : class, IFamilyFacadeBase
        {
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>>(
                context => new ConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>(context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                                                                                           context.DeclareDependency(_attachedFamiliesProviderRegistration.Value),
                                                                                           _familyFacadeSchema)
                );
        }

        /// <summary>
        /// The block is registered under the generic interface but returned under the non-generic
        /// one. GetFamiliesOfViewProviderRegistration casts it back to the generic form.
        /// </summary>
        private IRegistration<IConcurrentViewFamilyIdsProvider, RepositoryObjectId, IReadOnlyCollection<FamilyId>> CreateViewFamilyProviderRegistration<TFacade>() where TFacade : IFamilyFacadeBase
        {
            // The view families dictionary is declared taggable, the same way the product variant
            // declares product families.
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentViewFamilyIdsProvider<TFacade>, RepositoryObjectId, IReadOnlyCollection<FamilyId>>(
                context => new ConcurrentViewFamilyIdsProvider<TFacade>(_familyFacadeSchema, context.DeclareTaggableDependency(_viewFamiliesProviderRegistration.Value))
                );
        }

        /// <summary>
        /// For each model id, builds a dictionary from FamilyFacadeId to a family collection. The
        /// product description provider, the per-facade product blocks and the
        /// families-for-instance block all read it.
        /// </summary>
        private IRegistration<IConcurrentAllFamiliesIdsOfProductProvider, ModelId, AllFamiliesOfProductDictionary> CreateProductFamiliesProviderRegistration()
        {
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentAllFamiliesIdsOfProductProvider, ModelId, AllFamiliesOfProductDictionary>(
                context => new ConcurrentAllFamiliesIdsOfProductProvider(context.DeclareDependency(_eventsProviderRegistration.Value),
                                                                         context.DeclareDependency(_familyIdProviderRegistration.Value),
                                                                         _repository));
        }

        /// <summary>
        /// Unlike the product variant, this block receives the shared changes journal instead of
        /// the repository.
        /// </summary>
        private IRegistration<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider, ProductInstanceId, AllFamiliesOfProductDictionary> CreateAttachedFamiliesProviderRegistration()
        {
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider, ProductInstanceId, AllFamiliesOfProductDictionary>(
                context => new ConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider(context.DeclareDependency(_eventsProviderRegistration.Value),
                                                                                         context.DeclareDependency(_familyIdProviderRegistration.Value),
                                                                                         _productInstanceFamiliesChangesJournal));
        }

        /// <summary>
        /// Caches by typeof(TFacade). The first call registers the block. Later calls return the
        /// same registration, including the calls made while building a per-facade instance
        /// families block or a family attacher.
        /// </summary>
        public IRegistration<IConcurrentProductFamilyIdsProvider<TFacade>, ModelId, IReadOnlyCollection<FamilyId>> GetFamiliesOfProductProviderRegistration<TFacade>() where TFacade : class, IFamilyFacadeBase
        {
            var type = typeof(TFacade);

            // The stored value is held under the non-generic interface. The cast matches because
            // the entry under typeof(TFacade) is only ever created by
            // CreateProductFamilyProviderRegistration<TFacade>.
            return (IRegistration<IConcurrentProductFamilyIdsProvider<TFacade>, ModelId, IReadOnlyCollection<FamilyId>>)
                _productFamiliesProviderRegistrations.GetOrAdd(type, () => CreateProductFamilyProviderRegistration<TFacade>());
        }

        /// <summary>
        /// Same caching scheme as the product getter, in the view dictionary.
        /// </summary>
        public IRegistration<IConcurrentViewFamilyIdsProvider<TFacade>, RepositoryObjectId, IReadOnlyCollection<FamilyId>> GetFamiliesOfViewProviderRegistration<TFacade>() where TFacade : class, IFamilyFacadeBase
        {
            var type = typeof(TFacade);

            return (IRegistration<IConcurrentViewFamilyIdsProvider<TFacade>, RepositoryObjectId, IReadOnlyCollection<FamilyId>>)
                _viewFamiliesProviderRegistrations.GetOrAdd(type, () => CreateViewFamilyProviderRegistration<TFacade>());
        }

        /// <summary>
        /// Creating the first entry for a facade also registers the per-facade product families
        /// block for that facade if it is not already cached.
        /// </summary>
        public IRegistration<IConcurrentProductInstanceFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>> GetFamiliesOfProductInstanceProviderRegistration<TFacade>() where TFacade : class, IFamilyFacadeBase
        {
            var type = typeof(TFacade);

            return (IRegistration<IConcurrentProductInstanceFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>>)
                _productInstanceFamiliesProviderRegistrations.GetOrAdd(type, () => CreateProductInstanceFamiliesProviderRegistration<TFacade>());
        }

        /// <summary>
        /// Returns the cached product-of-instance block that most instance providers declare.
        /// </summary>
        public IRegistration<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>> GetProductOfProductInstanceProviderRegistration()
        {
            return _productOfInstanceProviderRegistration.Value;
        }

        /// <summary>
        /// Same caching scheme, in the attached families dictionary. It does not touch the
        /// per-facade product dictionary.
        /// </summary>
        public IRegistration<IConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>> GetAttachedFamiliesOfProductInstanceProviderRegistration<TFacade>() where TFacade : class, IFamilyFacadeBase
        {
            var type = typeof(TFacade);

            return (IRegistration<IConcurrentProductInstanceAttachedFamilyIdsProvider<TFacade>, ProductInstanceId, IReadOnlyCollection<FamilyId>>)
                _productInstanceAttachedFamiliesProviderRegistrations.GetOrAdd(type, () => CreateProductInstanceAttachedFamiliesProviderRegistration<TFacade>());
        }

        private IRegistration<IConcurrentFamilyIdProvider, RepositoryObjectId, FamilyFacadeId> CreateFamilyIdProviderRegistration()
        {
            // A full (non-lightweight) block, so family ids are cached per repository object and
            // recomputed only when events invalidate them.
            return _pipelineBuilder.RegisterBlock<IConcurrentFamilyIdProvider, RepositoryObjectId, FamilyFacadeId>(
                context => new ConcurrentFamilyIdProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository));
        }

        /// <summary>
        /// Cached per facade type in its own dictionary, so each TFacade gets exactly one
        /// input-select and lightweight-select chain on top of the attached facade provider.
        /// </summary>
        public IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TFacade>>, ProductInstanceId, Optional<TFacade>>
                GetFacadeEvenIfNotAttachedProviderRegistration<TFacade>() where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            return (IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TFacade>>, ProductInstanceId, Optional<TFacade>>)
                _facadeEvenIfNotAttachedProviderRegistrations.GetOrAdd(typeof(TFacade),
                                                                       () => CreateFacadeEvenIfNotAttachedProviderRegistration<TFacade>());
        }

        /// <summary>
        /// A full block that maps a repository object to a CLR Type using the schema. The product,
        /// view and instance description providers all declare it.
        /// </summary>
        private IRegistration<IConcurrentFamilyTypeProvider, RepositoryObjectId, Type> CreateFamilyTypeProviderRegistration()
        {
            return _pipelineBuilder.RegisterBlock<IConcurrentFamilyTypeProvider, RepositoryObjectId, Type>(
                context => new ConcurrentFamilyTypeProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository, _familyFacadeSchema));
        }

        private IRegistration<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>> CreateRepositoryEventsBlockRegistration()
        {
            // This block has no dependencies. The controller pushes repository events into it, and
            // every block depending on it recomputes from there.
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>>(_ => new ConcurrentRepoLastEventsProvider());
        }

        /// <summary>
        /// Lists the view objects of a product, read from the repository and tied to the events
        /// block.
        /// </summary>
        private IRegistration<IConcurrentViewsOfProductProvider, ModelId, IReadOnlyCollection<RepositoryObjectId>> CreateViewsInProductProviderRegistration()
        {
            return _pipelineBuilder.RegisterLightWeightBlock<IConcurrentViewsOfProductProvider, ModelId, IReadOnlyCollection<RepositoryObjectId>>(
                context => new ConcurrentViewsOfProductProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository));
        }

        private IRegistration<IConcurrentInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>> CreateInstancesInProductProviderRegistration()
        {
            // The nested-instances, backward-references and prototype-count blocks are shared with
            // the instance-in-instance providers, so all of them recompute from the same cached
            // results.
            return _pipelineBuilder.RegisterBlock<IConcurrentInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>>(
                context => new ConcurrentInstancesInsideProductProvider(context.DeclareDependency(_nestedInstancesOfProductProviderRegistration.Value),
                                                                        context.DeclareDependency(_productBackwardReferencesProviderRegistration.Value),
                                                                        context.DeclareDependency(_prototypeCountProviderRegistration.Value),
                                                                        context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                                                                        _innerInstancesProvider));
        }

        /// <summary>
        /// Unlike the other instance providers, this block depends only on the nested-instances
        /// block.
        /// </summary>
        private IRegistration<IConcurrentTopInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>> CreateTopInstancesInProductProviderRegistration()
        {
            return _pipelineBuilder.RegisterBlock<IConcurrentTopInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>>(
                context => new ConcurrentTopInstancesInsideProductProvider(context.DeclareDependency(_nestedInstancesOfProductProviderRegistration.Value)));
        }

        /// <summary>
        /// Keyed by product instance rather than model id. It declares the same shared structural
        /// blocks as the product variant and also receives the affected-by-models provider.
        /// </summary>
        private IRegistration<IConcurrentInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>> CreateInstancesInInstanceProviderRegistration()
        {
            return _pipelineBuilder.RegisterBlock<IConcurrentInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>(
                context => new ConcurrentInstancesInsideInstanceProvider(context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                                                                         context.DeclareDependency(_nestedInstancesOfProductProviderRegistration.Value),
                                                                         context.DeclareDependency(_productBackwardReferencesProviderRegistration.Value),
                                                                         context.DeclareDependency(_prototypeCountProviderRegistration.Value),
                                                                         _innerInstancesProvider,
                                                                         _instancesAffectedByModelsProvider));
        }

        /// <summary>
        /// Same dependencies as the instances-in-instance block, but without the inner instances
        /// provider.
        /// </summary>
        private IRegistration<IConcurrentTopInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>> CreateTopInstancesInInstanceProviderRegistration()
        {
            return _pipelineBuilder.RegisterBlock<IConcurrentTopInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>(
                context => new ConcurrentTopInstancesInsideInstanceProvider(context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                                                                            context.DeclareDependency(_nestedInstancesOfProductProviderRegistration.Value),
                                                                            context.DeclareDependency(_productBackwardReferencesProviderRegistration.Value),
                                                                            context.DeclareDependency(_prototypeCountProviderRegistration.Value),
                                                                            _instancesAffectedByModelsProvider));
        }

        /// <summary>
        /// The nested-instances block depends on product-of-instance. Everything under it must not
        /// depend back on nested instances, or the dependency graph would loop.
        /// </summary>
        private IRegistration<IConcurrentNestedInstancesOfProductProvider, ModelId, NestedInstancesGroupedByProduct> CreateNestedInstancesOfProductProviderRegistration()
        {
            // Declares only events and product-of-instance, and reads the repository directly.
            return _pipelineBuilder.RegisterBlock<IConcurrentNestedInstancesOfProductProvider, ModelId, NestedInstancesGroupedByProduct>(
                context => new ConcurrentNestedInstancesOfProductProvider(context.DeclareDependency(_eventsProviderRegistration.Value),
                                                                          context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                                                                          _repository));
        }

        private IRegistration<IConcurrentTopInstancesOfProductProvider, ModelId, ConstantList<RepositoryObjectId>> CreateProductBackwardReferencesProviderRegistration()
        {
            // Despite the field name, this registers the provider of top instances of a product.
            // The instance providers consume it as backward references.
            return _pipelineBuilder.RegisterBlock<IConcurrentTopInstancesOfProductProvider, ModelId, ConstantList<RepositoryObjectId>>(
                context => new ConcurrentTopInstancesOfProductProvider(context.DeclareDependency(_eventsProviderRegistration.Value),
                                                                       context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                                                                       _repository));
        }

        private IRegistration<IConcurrentFamiliesForProductInstanceProvider, ProductInstanceId, FamiliesInElementDictionary> CreateFamiliesForProductInstanceProviderRegistration()
        {
            // Combines product families and attached families per instance. The shared journal
            // lets it account for changes that the attaching step has recorded.
            return _pipelineBuilder.RegisterBlock<IConcurrentFamiliesForProductInstanceProvider, ProductInstanceId, FamiliesInElementDictionary>(
                context => new ConcurrentFamiliesForProductInstanceProvider(context.DeclareDependency(_productFamiliesProviderRegistration.Value),
                                                                            context.DeclareDependency(_attachedFamiliesProviderRegistration.Value),
                                                                            context.DeclareDependency(_productOfInstanceProviderRegistration.Value),
                                                                            _productInstanceFamiliesChangesJournal));
        }

        private IRegistration<IConcurrentPrototypeCountProvider, ProductInstanceId, uint?> CreatePrototypeCountProviderRegistration()
        {
            // The prototype count depends on the backward-references block, which itself depends
            // on the product-of-instance block. There is no cycle because neither of those depends
            // back on the count.
            return _pipelineBuilder.RegisterBlock<IConcurrentPrototypeCountProvider, ProductInstanceId, uint?>(
                context => new ConcurrentPrototypeCountProvider(context.DeclareDependency(_eventsProviderRegistration.Value),
                                                                _repository,
                                                                _instancesAffectedByModelsProvider,
                                                                context.DeclareDependency(_productBackwardReferencesProviderRegistration.Value)));
        }

        /// <summary>
        /// Returns the instances-of-product block, which RegisterFamilyAttachingBlock also passes
        /// to every attacher.
        /// </summary>
        public IRegistration<IConcurrentInstancesOfProductProvider, ModelId, HashSet<ProductInstanceId>> GetInstancesOfProductProviderRegistration()
        {
            return _instancesOfProductProviderRegistration.Value;
        }

        /// <summary>
        /// Returns the cached block that depends only on nested instances.
        /// </summary>
        public IRegistration<IConcurrentTopInstancesInsideProductProvider, ModelId, IReadOnlyCollection<ProductInstanceId>> GetTopInstancesInProductProviderRegistration()
        {
            return _topInstancesInProductProvider.Value;
        }

        /// <summary>
        /// Returns the cached instance-in-instance block registered in the constructor.
        /// </summary>
        public IRegistration<IConcurrentInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>> GetInstancesInInstanceProviderRegistration()
        {
            return _instancesInInstanceProvider.Value;
        }

        /// <summary>
        /// Returns the cached top-instances-in-instance block registered in the constructor.
        /// </summary>
        public IRegistration<IConcurrentTopInstancesInsideInstanceProvider, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>> GetTopInstancesInInstanceProviderRegistration()
        {
            return _topInstancesInInstanceProvider.Value;
        }

        public IConcurrentRepositoryPipelineController BuildPipeline(IAsyncLifetime lifetime)
        {
            // Null is rejected before the applier is registered, so a failed call leaves no extra
            // block behind.
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

            // The applier is registered at build time, so it only covers attachers added through
            // RegisterFamilyAttachingBlock before BuildPipeline runs.
            RegisterFamilyAttachingApplier();

            // Build receives the same lifetime that is passed to the controller factory below.
            var pipeline = _pipelineBuilder.Build(lifetime);

            // Reading the Value is cheap here because the constructor already forced it.
            var registration = _eventsProviderRegistration.Value;

            // The controller receives the events registration so it can feed arriving repository
            // events into that block, which is the root of most providers here. It also receives
            // the externally invalidated blocks so their notifiers can mark them dirty.
            return _repositoryPipelineControllerFactory.Create(lifetime, pipeline, registration, _externallyInvalidatedRegistrationsStorage);
        }

        /// <summary>
        /// The caller supplies a block that yields optional data per product instance, and an
        /// action that uses that data with an attachable TFamily. The resulting attacher is only
        /// collected here and is not registered as a dependency of anything until the applier is
        /// added.
        /// </summary>
        public void RegisterFamilyAttachingBlock<TData, TFamily>(IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>> registration, Action<TData, IAttachable<TFamily>> action)
            where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
        {
            // The action is checked first, so if both arguments are null the exception names
            // action.
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));

            // Wraps the caller's data block so that its result can attach a TFamily to each
            // instance of the product. Pending changes are kept in storage made by the factory
            // until the applier writes them.
            var familyAttacherRegistration = registration.WithFamilyAttaching(_instancesOfProductProviderRegistration.Value,
                                                                              GetFamiliesOfProductProviderRegistration<TFamily>(),
                                                                              _productOfInstanceProviderRegistration.Value,
                                                                              _calculationBlockStorage,
                                                                              action,
                                                                              _pendingChangesStorageFactory);

            // The cast assumes WithFamilyAttaching returns a registration of the family attacher
            // block.
            _attachers.Add((IRegistration<IConcurrentFamilyAttacher, ProductInstanceId, IAttachableFamilyProcessingContext>)familyAttacherRegistration);
        }

        private void RegisterFamilyAttachingApplier()
        {
            // With no attachers, no applier block is registered at all, and the pipeline carries
            // no non-pure attaching step.
            if (_attachers.Count > 0)
            {
                // The applier is non-pure because it writes attached families back into the
                // repository instead of only computing a value.
                _pipelineBuilder.RegisterNonPureBlock<IConcurrentFamilyAttachingApplier, None, None>(context =>
                {
                    // Collects one dependency per attacher, in the order
                    // RegisterFamilyAttachingBlock added them. MoveToConstant then turns the
                    // builder into the list handed to the applier.
                    var attachers = ConstantList.CreateBuilder<IDependency<IConcurrentFamilyAttacher>>();

                    foreach (var attacher in _attachers)
                    {
                        attachers.Add(context.DeclareDependency(attacher));
                    }

                    // Besides the attachers, the applier declares the products in the repository
                    // and the instances inside each product, and it also receives the repository
                    // itself.
                    return new ConcurrentFamilyAttachingApplier(attachers.MoveToConstant(),
                                                                context.DeclareDependency(_productsInRepositoryProviderRegistration.Value),
                                                                context.DeclareDependency(_instancesInProductProvider.Value),
                                                                _repository);
                }, None.AllValues);
            }
        }

        /// <summary>
        /// Looks up a facade by family id. Both facade providers receive the same events
        /// dependency, repository and transient identification service.
        /// </summary>
        private IRegistration<IConcurrentFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>> CreateFamilyFacadeProviderRegistration()
        {
            return _pipelineBuilder.RegisterBlock<IConcurrentFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>>(
                context => new ConcurrentFamilyFacadeProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository, _transientFamilyIdentificationService));
        }

        private IRegistration<IConcurrentAttachedFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>> CreateAttachedFamilyFacadeProviderRegistration()
        {
            // Unlike the facade provider above, this block is used to look up facades of families
            // attached to instances, including transient ones keyed by instance context.
            return _pipelineBuilder.RegisterBlock<IConcurrentAttachedFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>>(
                context => new ConcurrentAttachedFamilyFacadeProvider(context.DeclareDependency(_eventsProviderRegistration.Value), _repository, _transientFamilyIdentificationService));
        }

        private IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TFacade>>, ProductInstanceId, Optional<TFacade>>
                CreateFacadeEvenIfNotAttachedProviderRegistration<TFacade>() where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            // The key combines the facade's predefined transient family id with the instance's
            // context id. The result is one attached-facade lookup per product instance, so the
            // instance does not need the family attached beforehand.
            var transientFamilyId = _familyFacadeSchema.GetPredefinedTransientFamilyId<TFacade>();

            // For a product instance, the input select builds FamilyId(transientFamilyId,
            // contextId) from the instance's ToContextId, queries the attached facade provider
            // with that key, and the lightweight select then casts the facade to TFacade. Two
            // instances yield two keys that share the same transient family id and differ only in
            // context id.
            return _attachedFamilyFacadeProviderRegistration.Value
                                                            .WithInputSelect((ProductInstanceId productInstanceId) => new FamilyId(transientFamilyId, productInstanceId.ToContextId()),
                                                                             _calculationBlockStorage)
                                                            .WithLightweightSelect(facade => (TFacade)facade, _calculationBlockStorage);
        }
    }
}
