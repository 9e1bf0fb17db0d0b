/*
 * Serves cached per-project analysis results by looking each one up in one of 35 injected
 * concurrent data caches, always under a single repository key. Each instance creates its own
 * random InstanceId when it is built. The server-side interface exposes that id as RepositoryId,
 * and every getter passes it to TryGetCachedData on its own cache. When a cache reports no entry,
 * the getter returns a shared static empty value rather than null, so reading before anything has
 * been stored still gives a usable object. The getters keep no state beyond the key and the cache
 * references, so they can be called in any order and any number of times.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.Equipment;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataCache.Implementation.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations;
using Eldeza.ModelsRepository.DataCache.Implementation.ProductCyclicDependencies;
using Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Eldeza.ModelsRepository.DataCache.OldFamilies;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using ProductsWithOldFamilies = Eldeza.ModelsRepository.DataCache.OldFamilies.ProductsWithOldFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Implements both the client read interface and the server interface. The only server member
    /// shown here, RepositoryId, is implemented explicitly. The key is drawn per instance, so how
    /// many distinct keys exist depends on how many instances the container creates under the
    /// lifetime named by the attribute.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentClientRepository : IConcurrentClientRepository, IConcurrentServerRepository
    {
        /// <summary>
        /// Every cache field is read-only and is set once in the constructor. Each is queried only
        /// with _repositoryInstanceId, so entries the caches hold under any other key are never
        /// returned by this instance.
        /// </summary>
        private readonly IConcurrentDataCache<IProjectData> _projectDataCache;
        /// <summary>
        /// The field name and the data type differ here: this cache holds ITemplateProductsData and
        /// backs GetTemplateProductsData.
        /// </summary>
        private readonly IConcurrentDataCache<ITemplateProductsData> _projectProgramProductData;
        private readonly IConcurrentDataCache<IProjectFamilyFacadesData> _projectFamiliesDataCache;
        private readonly IConcurrentDataCache<IVCSData> _vcsDataCache;
        private readonly IConcurrentDataCache<IVCSLocalChangesData> _vcsLocalChangesDataCache;
        private readonly IConcurrentDataCache<IProjectFamilyExclusivityViolationData> _exclusivityViolationData;
        private readonly IConcurrentDataCache<IProjectProductCyclicDependenciesData> _cyclicDependenciesData;
        private readonly IConcurrentDataCache<IProjectViewClipReferenceCyclicDependenciesData> _viewClipReferenceCyclicDependenciesData;
        private readonly IConcurrentDataCache<IProjectUniqueIdViolationsData> _uniqueIdViolationsData;
        /// <summary>
        /// Backs GetVentilationSystemErrorsData. Its fallback carries two empty arrays, one of
        /// bad-root connection entries and one of system-break entries, so both halves exist even
        /// on a miss.
        /// </summary>
        private readonly IConcurrentDataCache<IProjectVentilationErrorsData> _ventilationSystemErrors;
        private readonly IConcurrentDataCache<IProductsWithRoomOptionData> _productsWithRoomOptionData;
        private readonly IConcurrentDataCache<IProductsWithLevelOptionData> _productsWithLevelOptionData;
        private readonly IConcurrentDataCache<IProductsWithBuildingOptionData> _productsWithBuildingOptionData;
        private readonly IConcurrentDataCache<IProductsWithConnectionPointOptionData> _productsWithConnectionPointOptionData;
        private readonly IConcurrentDataCache<IProductsWithSystemOptionData> _productsWithSystemOptionData;
        private readonly IConcurrentDataCache<IProductsWithTableViewProfileOptionData> _productsWithTableViewProfileOptionData;
        private readonly IConcurrentDataCache<IProductsWithDwgViewTemplateOptionData> _productsWithDwgViewTemplateOptionData;
        private readonly IConcurrentDataCache<IProductsWithIfcMappingProfileData> _productsWithIfcMappingProfileData;
        private readonly IConcurrentDataCache<IParametricGraphicProductsData> _parametricGraphicProductsData;
        /// <summary>
        /// This field and the next are read together by GetProductsWithOldFamilies, and they give a
        /// non-empty result only when both hold an entry for the key.
        /// </summary>
        private readonly IConcurrentDataCache<IProductsWithOldConnectionPointsData> _productsWithOldConnectionsData;
        private readonly IConcurrentDataCache<IProductsWithOldMeshesData> _productsWithOldMeshesData;
        private readonly IConcurrentDataCache<IProductsWithMultipleVentilationFamiliesData> _productsWithMultipleVentilationFamiliesData;
        private readonly IConcurrentDataCache<IProductsWithMultipleStaticGraphicFamiliesData> _productsWithMultipleStaticGraphicFamiliesData;
        /// <summary>
        /// Unlike most fields above, this one and several below are typed with concrete classes
        /// rather than interfaces, and their getters return those concrete types unchanged.
        /// </summary>
        private readonly IConcurrentDataCache<ProductInstancesOnViewWithMultipleDwgViewLayouts> _productInstancesWithMultipleDwgViewLayouts;
        private readonly IConcurrentDataCache<IProjectOutdatedLeaderTemplatesData> _projectOutdatedLeaderTemplates;
        /// <summary>
        /// Holds a dictionary keyed by family Type rather than one flat list.
        /// GetStandardProductsWithFamilyData&lt;T&gt; reads one entry of it per call.
        /// </summary>
        private readonly IConcurrentDataCache<IStandardProductsByFamiliesTypeData> _standardProductsByFamiliesData;
        private readonly IConcurrentDataCache<ProjectOutdatedLinearVolumeData> _projectOutdatedLinearVolumeData;
        private readonly IConcurrentDataCache<DeprecatedProductsData> _deprecatedProductsData;
        private readonly IConcurrentDataCache<IIfcModelAggregatingProductsData> _ifcModelAggregatingProductsData;
        private readonly IConcurrentDataCache<ProjectDocumentationSetsData> _projectDocumentationSetsData;
        private readonly IConcurrentDataCache<ProjectDocumentationSetMarksData> _projectDocumentationSetMarksData;
        private readonly IConcurrentDataCache<ProjectSheetStampChecksData> _projectSheetStampChecksData;
        private readonly IConcurrentDataCache<ProductsWithTableTemplateData> _productsWithTableTemplateData;
        private readonly IConcurrentDataCache<ProjectTablesInStampsData> _projectTablesInStampsData;
        private readonly IConcurrentDataCache<IProductsWithSingleEquipmentFamilyData> _productsWithSingleEquipmentFamilyData;
        /// <summary>
        /// The key is built from two fresh GUIDs and a null third part. It is created once per
        /// instance and never reassigned, so every getter on one instance reads the same cache
        /// slots. Data written for this repository is visible here only if it is stored under this
        /// same value, which is reachable through IConcurrentServerRepository.RepositoryId.
        /// </summary>
        private readonly InstanceId _repositoryInstanceId = new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()), null));

        /// <summary>
        /// Takes 35 caches in an order that matches neither the field order nor the guard order.
        /// Adding a cache means six separate edits: field, parameter, guard, assignment, empty
        /// fallback and getter. If the assignment is left out, the read-only field stays null and
        /// its getter fails on first use.
        /// </summary>
        public ConcurrentClientRepository(
            IConcurrentDataCache<IProjectData> projectDataCache,
            IConcurrentDataCache<ITemplateProductsData> projectProgramProductData,
            IConcurrentDataCache<IProjectFamilyFacadesData> projectFamiliesDataCache,
            IConcurrentDataCache<IVCSData> vcsDataCache,
            IConcurrentDataCache<IVCSLocalChangesData> vcsLocalChangesDataCache,
            IConcurrentDataCache<IProjectFamilyExclusivityViolationData> exclusivityViolationData,
            IConcurrentDataCache<IProjectProductCyclicDependenciesData> cyclicDependenciesData,
            IConcurrentDataCache<IProjectViewClipReferenceCyclicDependenciesData> viewClipReferenceCyclicDependenciesData,
            IConcurrentDataCache<IProjectVentilationErrorsData> ventilationSystemErrors,
            IConcurrentDataCache<IProductsWithRoomOptionData> productsWithRoomOptionData,
            IConcurrentDataCache<IProductsWithSystemOptionData> productsWithSystemOptionData,
            IConcurrentDataCache<IProductsWithConnectionPointOptionData> productsWithConnectionPointOptionData,
            IConcurrentDataCache<IProductsWithTableViewProfileOptionData> productsWithTableViewProfileOptionData,
            IConcurrentDataCache<IProductsWithDwgViewTemplateOptionData> productsWithDwgViewTemplateOptionData,
            IConcurrentDataCache<IProjectUniqueIdViolationsData> uniqueIdViolationsData,
            IConcurrentDataCache<IParametricGraphicProductsData> parametricGraphicProductsData,
            IConcurrentDataCache<IProductsWithOldConnectionPointsData> productsWithOldConnectionsData,
            IConcurrentDataCache<IProductsWithOldMeshesData> productsWithOldMeshesData,
            IConcurrentDataCache<IProductsWithMultipleVentilationFamiliesData> productsWithMultipleVentilationFamiliesData,
            IConcurrentDataCache<IStandardProductsByFamiliesTypeData> standardProductsByFamiliesData,
            IConcurrentDataCache<DeprecatedProductsData> deprecatedProductsData,
            IConcurrentDataCache<ProjectOutdatedLinearVolumeData> projectOutdatedLinearVolumeData,
            IConcurrentDataCache<IProductsWithMultipleStaticGraphicFamiliesData> productsWithMultipleStaticGraphicFamiliesData,
            IConcurrentDataCache<ProductInstancesOnViewWithMultipleDwgViewLayouts> productInstancesWithMultipleDwgViewLayouts,
            IConcurrentDataCache<IProjectOutdatedLeaderTemplatesData> projectOutdatedLeaderTemplates,
            IConcurrentDataCache<IIfcModelAggregatingProductsData> ifcModelAggregatingProductsData,
            IConcurrentDataCache<IProductsWithIfcMappingProfileData> productsWithIfcMappingProfileData,
            IConcurrentDataCache<ProjectDocumentationSetsData> projectDocumentationSetsData,
            IConcurrentDataCache<ProjectDocumentationSetMarksData> projectDocumentationSetMarksData,
            IConcurrentDataCache<ProjectSheetStampChecksData> projectSheetStampChecksData,
            IConcurrentDataCache<ProductsWithTableTemplateData> productsWithTableTemplateData,
            IConcurrentDataCache<ProjectTablesInStampsData> projectTablesInStampsData,
            IConcurrentDataCache<IProductsWithSingleEquipmentFamilyData> productsWithSingleEquipmentFamilyData,
            IConcurrentDataCache<IProductsWithLevelOptionData> productsWithLevelOptionData,
            IConcurrentDataCache<IProductsWithBuildingOptionData> productsWithBuildingOptionData)
        {
            // All 35 arguments pass through the guard before any field is assigned. A null the
            // guard rejects therefore stops construction before any field is set.
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectTablesInStampsData, nameof(projectTablesInStampsData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithTableTemplateData, nameof(productsWithTableTemplateData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithIfcMappingProfileData, nameof(productsWithIfcMappingProfileData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectOutdatedLeaderTemplates, nameof(projectOutdatedLeaderTemplates));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productInstancesWithMultipleDwgViewLayouts, nameof(productInstancesWithMultipleDwgViewLayouts));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithDwgViewTemplateOptionData, nameof(productsWithDwgViewTemplateOptionData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithTableViewProfileOptionData, nameof(productsWithTableViewProfileOptionData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectOutdatedLinearVolumeData, nameof(projectOutdatedLinearVolumeData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(deprecatedProductsData, nameof(deprecatedProductsData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(standardProductsByFamiliesData, nameof(standardProductsByFamiliesData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithMultipleVentilationFamiliesData, nameof(productsWithMultipleVentilationFamiliesData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithOldMeshesData, nameof(productsWithOldMeshesData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithOldConnectionsData, nameof(productsWithOldConnectionsData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(uniqueIdViolationsData, nameof(uniqueIdViolationsData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectProgramProductData, nameof(projectProgramProductData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(parametricGraphicProductsData, nameof(parametricGraphicProductsData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectDataCache, nameof(projectDataCache));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectFamiliesDataCache, nameof(projectFamiliesDataCache));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(vcsDataCache, nameof(vcsDataCache));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(vcsLocalChangesDataCache, nameof(vcsLocalChangesDataCache));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(exclusivityViolationData, nameof(exclusivityViolationData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(cyclicDependenciesData, nameof(cyclicDependenciesData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(viewClipReferenceCyclicDependenciesData, nameof(viewClipReferenceCyclicDependenciesData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(ventilationSystemErrors, nameof(ventilationSystemErrors));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithRoomOptionData, nameof(productsWithRoomOptionData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithLevelOptionData, nameof(productsWithLevelOptionData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithBuildingOptionData, nameof(productsWithBuildingOptionData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithSystemOptionData, nameof(productsWithSystemOptionData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithConnectionPointOptionData, nameof(productsWithConnectionPointOptionData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithMultipleStaticGraphicFamiliesData, nameof(productsWithMultipleStaticGraphicFamiliesData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(ifcModelAggregatingProductsData, nameof(ifcModelAggregatingProductsData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectDocumentationSetsData, nameof(projectDocumentationSetsData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectDocumentationSetMarksData, nameof(projectDocumentationSetMarksData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(projectSheetStampChecksData, nameof(projectSheetStampChecksData));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productsWithSingleEquipmentFamilyData, nameof(productsWithSingleEquipmentFamilyData));

            // Only references are stored, and the caches themselves are not copied. Entries
            // written into these cache objects after construction are seen by the getters on their
            // next call.
            _projectDataCache = projectDataCache;
            _projectFamiliesDataCache = projectFamiliesDataCache;
            _vcsDataCache = vcsDataCache;
            _vcsLocalChangesDataCache = vcsLocalChangesDataCache;
            _exclusivityViolationData = exclusivityViolationData;
            _cyclicDependenciesData = cyclicDependenciesData;
            _viewClipReferenceCyclicDependenciesData = viewClipReferenceCyclicDependenciesData;
            _ventilationSystemErrors = ventilationSystemErrors;
            _productsWithRoomOptionData = productsWithRoomOptionData;
            _productsWithLevelOptionData = productsWithLevelOptionData;
            _productsWithBuildingOptionData = productsWithBuildingOptionData;
            _productsWithSystemOptionData = productsWithSystemOptionData;
            _productsWithConnectionPointOptionData = productsWithConnectionPointOptionData;
            _uniqueIdViolationsData = uniqueIdViolationsData;
            _projectProgramProductData = projectProgramProductData;
            _parametricGraphicProductsData = parametricGraphicProductsData;
            _productsWithOldConnectionsData = productsWithOldConnectionsData;
            _productsWithOldMeshesData = productsWithOldMeshesData;
            _productsWithMultipleVentilationFamiliesData = productsWithMultipleVentilationFamiliesData;
            _standardProductsByFamiliesData = standardProductsByFamiliesData;
            _projectOutdatedLinearVolumeData = projectOutdatedLinearVolumeData;
            _deprecatedProductsData = deprecatedProductsData;
            _productsWithMultipleStaticGraphicFamiliesData = productsWithMultipleStaticGraphicFamiliesData;
            _productInstancesWithMultipleDwgViewLayouts = productInstancesWithMultipleDwgViewLayouts;
            _projectOutdatedLeaderTemplates = projectOutdatedLeaderTemplates;
            _ifcModelAggregatingProductsData = ifcModelAggregatingProductsData;
            _productsWithTableViewProfileOptionData = productsWithTableViewProfileOptionData;
            _productsWithDwgViewTemplateOptionData = productsWithDwgViewTemplateOptionData;
            _productsWithIfcMappingProfileData = productsWithIfcMappingProfileData;
            _projectDocumentationSetsData = projectDocumentationSetsData;
            _projectDocumentationSetMarksData = projectDocumentationSetMarksData;
            _projectSheetStampChecksData = projectSheetStampChecksData;
            _productsWithTableTemplateData = productsWithTableTemplateData;
            _projectTablesInStampsData = projectTablesInStampsData;
            _productsWithSingleEquipmentFamilyData = productsWithSingleEquipmentFamilyData;
        }

        /// <summary>
        /// The fallbacks are static, so every instance and every missed lookup returns the same
        /// object. Each is built from empty collections, so callers that iterate over one see zero
        /// items and need no null check. A miss looks the same to a caller as a cached result that
        /// happens to be empty.
        /// </summary>
        private static readonly IProjectData EmptyProjectData = new ProjectData(ImmutableArray<IDataCacheEntry<IProductData>>.Empty);
        private static readonly ITemplateProductsData EmptyTemplateProductsData = new TemplateProductsData(ConstantList<IProgramProductData>.Empty);
        private static readonly IProjectFamilyFacadesData EmptyFamilyFacadesData = new ProjectFamilyFacadesData(ImmutableArray<IDataCacheEntry<IFamilyFacadeData>>.Empty);
        /// <summary>
        /// The VCS fallback is built from empty branch, commit and commit-id collections,
        /// CommitId.EmptyId, empty strings, a collaboration configuration made of false and empty
        /// strings, and four false flags. Readers get exactly these fixed values whenever the VCS
        /// cache has no entry.
        /// </summary>
        private static readonly IVCSData EmptyVCSData = new VCSData(ConstantList<Branch>.Empty, ConstantList<Commit>.Empty, ConstantSet<CommitId>.Empty, CommitId.EmptyId, string.Empty, new Core.Container.ProjectScope.CollaborationProjectConfiguration(false, string.Empty, string.Empty), string.Empty, false, false, false, false);
        /// <summary>
        /// The local-changes fallback has no transactions, and both of its flags are false.
        /// </summary>
        private static readonly IVCSLocalChangesData EmptyVCSLocalChangesData = new VCSLocalChangesData(ConstantList<Transaction>.Empty, false, false);
        /// <summary>
        /// Maps instance ids to sets of family facade ids. Here it has no keys, so any per-instance
        /// lookup in it finds nothing.
        /// </summary>
        private static readonly IProjectFamilyExclusivityViolationData EmptyExclusivityViolationData = new ProjectFamilyExclusivityViolationData(ConstantDictionary<InstanceId, ConstantSet<FamilyFacadeId>>.Empty);
        private static readonly IProjectProductCyclicDependenciesData EmptyCyclicDependenciesData = new ProjectProductCyclicDependenciesData(ImmutableArray<IDataCacheEntry<IProductCyclicDependenciesData>>.Empty);
        private static readonly IProjectViewClipReferenceCyclicDependenciesData EmptyViewClipReferenceCyclicDependenciesData = new ProjectViewClipReferenceCyclicDependenciesData(ImmutableArray<IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>>.Empty);
        /// <summary>
        /// Unique-id violations are kept in two separate arrays, one of product entries and one of
        /// family entries, and both are empty here.
        /// </summary>
        private static readonly IProjectUniqueIdViolationsData EmptyUniqueIdViolationsData = new ProjectUniqueIdViolationsData(ImmutableArray<IDataCacheEntry<IProductUniqueIdViolationData>>.Empty, ImmutableArray<IDataCacheEntry<IFamilyUniqueIdViolationData>>.Empty);
        private static readonly IProjectVentilationErrorsData EmptyVentilationSystemErrorsData = new ProjectVentilationErrorsData(ImmutableArray<IDataCacheEntry<IProductVentilationConnectionBadRootData>>.Empty, ImmutableArray<IDataCacheEntry<IProductVentilationSystemBreaksData>>.Empty);
        private static readonly IProductsWithRoomOptionData EmptyProductsWithRoomOptionData = new ProductsWithRoomOptionData(ImmutableArray<IDataCacheEntry<IProductData>>.Empty);
        private static readonly IProductsWithLevelOptionData EmptyProductsWithLevelOptionData = new ProductsWithLevelOptionData(ImmutableArray<IDataCacheEntry<IProductData>>.Empty);
        private static readonly IProductsWithBuildingOptionData EmptyProductsWithBuildingOptionData = new ProductsWithBuildingOptionData(ImmutableArray<IDataCacheEntry<IProductData>>.Empty);
        private static readonly IProductsWithTableViewProfileOptionData EmptyProductsWithTableViewProfileOptionData = new ProductsWithTableViewProfileOptionData(ImmutableArray<IDataCacheEntry<IProductData>>.Empty);
        private static readonly IProductsWithDwgViewTemplateOptionData EmptyProductsWithDwgViewTemplateOptionData = new ProductsWithDwgViewTemplateOptionData(ImmutableArray<IDataCacheEntry<IProductData>>.Empty);
        /// <summary>
        /// Unlike the option-data fallbacks around it, this one wraps a ConstantList of profile
        /// product data rather than an ImmutableArray of cache entries.
        /// </summary>
        private static readonly IProductsWithIfcMappingProfileData EmptyProductsWithIfcMappingProfileData = new ProductsWithIfcMappingProfileData(ConstantList<IfcMappingProfileProductData>.Empty);
        private static readonly IProductsWithSystemOptionData EmptyProductsWithSystemOptionData = new ProductsWithSystemOptionData(ImmutableArray<IDataCacheEntry<IProductData>>.Empty);
        private static readonly IProductsWithConnectionPointOptionData EmptyProductsWithConnectionPointOptionData = new ProductsWithConnectionPointOptionData(ImmutableArray<IDataCacheEntry<IProductData>>.Empty);
        /// <summary>
        /// Wraps a newly built empty Dictionary from model ids to byte arrays. Because the field is
        /// static, that dictionary is created once and reused by every miss.
        /// </summary>
        private static readonly IParametricGraphicProductsData EmptyParametricGraphicProductsData = new ParametricGraphicProductsData(new Dictionary<ModelId, byte[]>());
        /// <summary>
        /// Pairs an empty connection-points object with an empty meshes object.
        /// GetProductsWithOldFamilies returns this pair whenever either underlying cache misses.
        /// </summary>
        private static readonly ProductsWithOldFamilies EmptyProductsWithOldFamilies = new ProductsWithOldFamilies(new ProductsWithOldConnectionPointsData(ImmutableDictionary<RepositoryObjectId, ProductWithOldConnectionPoints>.Empty), new ProductsWithOldMeshesData(ImmutableDictionary<RepositoryObjectId, ProductWithOldMeshes>.Empty));
        private static readonly ProductsWithMultipleVentilationFamiliesData EmptyProductsWithMultipleVentilationFamiliesData = new ProductsWithMultipleVentilationFamiliesData(new Dictionary<RepositoryObjectId, ProductWithMultipleVentilationFamilies>());
        private static readonly ProductsWithMultipleStaticGraphicFamiliesData EmptyProductsWithMultipleStaticGraphicFamiliesData = new ProductsWithMultipleStaticGraphicFamiliesData(new Dictionary<RepositoryObjectId, ProductWithMultipleStaticGraphicFamilies>());
        /// <summary>
        /// Typed as the per-type IStandardProductsData, not as the by-type container, because
        /// GetStandardProductsWithFamilyData&lt;T&gt; returns a single dictionary value.
        /// </summary>
        private static readonly IStandardProductsData EmptyStandardProductsByFamilyTypeData = new StandardProductsData(ConstantList<IProgramProductData>.Empty);
        private static readonly ProjectOutdatedLinearVolumeData EmptyOutdatedLinearVolumeData = new ProjectOutdatedLinearVolumeData(ConstantList<IDataCacheEntry<OutdatedLinearVolumeData>>.Empty);
        private static readonly DeprecatedProductsData EmptyDeprecatedProductsData = new DeprecatedProductsData(ConstantList<ProductId>.Empty);

        /// <summary>
        /// An empty two-level map from view ids to maps of product instance ids. A miss therefore
        /// holds no views at all.
        /// </summary>
        private static readonly ProductInstancesOnViewWithMultipleDwgViewLayouts EmptyProductInstancesOnViewWithMultipleDwgViewLayouts = new ProductInstancesOnViewWithMultipleDwgViewLayouts(ConstantDictionary<ViewId, ConstantDictionary<ProductInstanceId, ProductInstanceWithMultipleDwgViewLayoutsData>>.Empty);
        private static readonly IProjectOutdatedLeaderTemplatesData EmptyProjectOutdatedLeaderTemplatesData = new ProjectOutdatedLeaderTemplatesData(ConstantList<IDataCacheEntry<IOutdatedLeaderTemplateData>>.Empty);
        private static readonly IIfcModelAggregatingProductsData EmptyIfcModelAggregatingProductsData = new IfcModelAggregatingProductsData(ConstantList<IfcAggregatingProductData>.Empty);

        /// <summary>
        /// The documentation, stamp and table fallbacks below each wrap an empty ConstantList or
        /// ConstantSet. The marks fallback holds an empty list of strings.
        /// </summary>
        private static readonly ProjectDocumentationSetsData EmptyProjectDocumentationSetsData =
            new ProjectDocumentationSetsData(ConstantList<IDataCacheEntry<IProductData>>.Empty);

        private static readonly ProjectDocumentationSetMarksData EmptyProjectDocumentationSetMarksData =
            new ProjectDocumentationSetMarksData(ConstantList<string>.Empty);

        private static readonly ProjectSheetStampChecksData EmptyProjectSheetStampChecksData =
            new ProjectSheetStampChecksData(ConstantList<IDataCacheEntry<SheetStampChecksData>>.Empty);

        private static readonly ProductsWithTableTemplateData EmptyProductsWithTableTemplateData =
            new ProductsWithTableTemplateData(ConstantSet<ProductId>.Empty);

        private static readonly ProjectTablesInStampsData EmptyProjectTablesInStampsData =
            new ProjectTablesInStampsData(ConstantList<IDataCacheEntry<DocumentationSetTablesInStampsData>>.Empty);

        /// <summary>
        /// The equipment fallback maps repository object ids to IEquipment and has no entries.
        /// </summary>
        private static readonly ProductsWithSingleEquipmentFamilyData EmptyProductsWithSingleEquipmentFamilyData =
            new ProductsWithSingleEquipmentFamilyData(ConstantDictionary<RepositoryObjectId, IEquipment>.Empty);

        /// <summary>
        /// This is an explicit interface implementation, so RepositoryId is not among the class's
        /// own public members and is reached only through an IConcurrentServerRepository reference.
        /// It returns the same id that every getter below passes to its cache.
        /// </summary>
        InstanceId IConcurrentServerRepository.RepositoryId => _repositoryInstanceId;

        /// <summary>
        /// This is the pattern for every single-cache getter. TryGetCachedData is asked for the
        /// entry under _repositoryInstanceId; if it returns true, the cached object is returned as
        /// is, and if false, the static fallback is returned. For example, a call made before any
        /// product data has been stored under this key returns EmptyProjectData, whose product
        /// array has length zero.
        /// </summary>
        public IProjectData GetProductsData() => _projectDataCache.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProjectData;

        /// <summary>
        /// Reads the field named _projectProgramProductData. On a miss, the fallback holds an empty
        /// list of program product data.
        /// </summary>
        public ITemplateProductsData GetTemplateProductsData() => _projectProgramProductData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyTemplateProductsData;

        public IProjectFamilyFacadesData GetFamiliesData() => _projectFamiliesDataCache.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyFamilyFacadesData;

        /// <summary>
        /// On a miss the caller receives EmptyVCSData, with its empty collections and false flags.
        /// </summary>
        public IVCSData GetVCSData() => _vcsDataCache.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyVCSData;

        public IVCSLocalChangesData GetVCSLocalChangesData() => _vcsLocalChangesDataCache.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyVCSLocalChangesData;

        /// <summary>
        /// A miss gives a dictionary with no instance ids, so code that checks an instance for
        /// exclusivity violations finds none.
        /// </summary>
        public IProjectFamilyExclusivityViolationData GetExclusivityViolationData() => _exclusivityViolationData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyExclusivityViolationData;

        public IProjectProductCyclicDependenciesData GetCyclicDependenciesData() => _cyclicDependenciesData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyCyclicDependenciesData;

        public IProjectViewClipReferenceCyclicDependenciesData GetViewClipReferenceCyclicDependenciesData() => _viewClipReferenceCyclicDependenciesData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyViewClipReferenceCyclicDependenciesData;

        /// <summary>
        /// On a miss, both violation arrays in the returned object are empty.
        /// </summary>
        public IProjectUniqueIdViolationsData GetUniqueIdViolationsData() => _uniqueIdViolationsData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyUniqueIdViolationsData;

        public IProjectVentilationErrorsData GetVentilationSystemErrorsData() => _ventilationSystemErrors.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyVentilationSystemErrorsData;

        public IProductsWithRoomOptionData GetProductsWithRoomOptionData() => _productsWithRoomOptionData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithRoomOptionData;

        public IProductsWithLevelOptionData GetProductsWithLevelOptionData() => _productsWithLevelOptionData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithLevelOptionData;

        public IProductsWithBuildingOptionData GetProductsWithBuildingOptionData() => _productsWithBuildingOptionData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithBuildingOptionData;

        public IProductsWithSystemOptionData GetProductsWithSystemOptionData() => _productsWithSystemOptionData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithSystemOptionData;

        public IProductsWithConnectionPointOptionData GetProductsWithConnectionPointOptionData() => _productsWithConnectionPointOptionData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithConnectionPointOptionData;

        /// <summary>
        /// This getter and the next follow the single-cache pattern. Their fallbacks wrap an empty
        /// ImmutableArray of product cache entries.
        /// </summary>
        public IProductsWithTableViewProfileOptionData GetProductsWithTableViewProfileOptionData() => _productsWithTableViewProfileOptionData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithTableViewProfileOptionData;

        public IProductsWithDwgViewTemplateOptionData GetProductsWithDwgViewTemplateOptionData() => _productsWithDwgViewTemplateOptionData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithDwgViewTemplateOptionData;

        /// <summary>
        /// On a miss the returned object wraps an empty ConstantList of
        /// IfcMappingProfileProductData.
        /// </summary>
        public IProductsWithIfcMappingProfileData GetProductsWithIfcMappingProfileData() => _productsWithIfcMappingProfileData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithIfcMappingProfileData;

        /// <summary>
        /// On a miss the returned object holds the shared empty dictionary from model ids to byte
        /// arrays.
        /// </summary>
        public IParametricGraphicProductsData GetParametricGraphicProductsData() => _parametricGraphicProductsData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyParametricGraphicProductsData;

        /// <summary>
        /// Needs hits in two caches. The &amp;&amp; short-circuits, so the meshes cache is not
        /// queried when the connection-points cache misses, and meshData is used only when both
        /// calls return true. Each double hit builds a new ProductsWithOldFamilies from the two
        /// cached objects. If only one cache holds an entry, say connection points are cached but
        /// meshes are not yet, the caller gets EmptyProductsWithOldFamilies with both halves empty,
        /// not the cached half.
        /// </summary>
        public ProductsWithOldFamilies GetProductsWithOldFamilies() => _productsWithOldConnectionsData.TryGetCachedData(_repositoryInstanceId, out var cpData) && _productsWithOldMeshesData.TryGetCachedData(_repositoryInstanceId, out var meshData) ? new ProductsWithOldFamilies(cpData, meshData) : EmptyProductsWithOldFamilies;

        /// <summary>
        /// The fallback field is declared with the concrete class and is returned here through the
        /// interface return type. The ventilation getter below does the same.
        /// </summary>
        public IProductsWithMultipleStaticGraphicFamiliesData GetProductsWithMultipleStaticGraphicFamilies() => _productsWithMultipleStaticGraphicFamiliesData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithMultipleStaticGraphicFamiliesData;

        public IProductsWithMultipleVentilationFamiliesData GetProductsWithMultipleVentilationFamilies() => _productsWithMultipleVentilationFamiliesData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithMultipleVentilationFamiliesData;

        /// <summary>
        /// Deprecated products are held as a list of product ids. On a miss the list is empty, so
        /// membership checks against it find no product.
        /// </summary>
        public DeprecatedProductsData GetDeprecatedProductsData() => _deprecatedProductsData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyDeprecatedProductsData;

        /// <summary>
        /// Succeeds only when the cache has an entry for the key and its ProductsByFamiliesType
        /// dictionary has a value under typeof(T) itself. Example: if the cached dictionary holds
        /// entries for two facade types and T is a third, the cache lookup succeeds but the
        /// dictionary lookup fails, so EmptyStandardProductsByFamilyTypeData comes back. Each
        /// distinct T reads its own dictionary entry from the same cached object.
        /// </summary>
        public IStandardProductsData GetStandardProductsWithFamilyData<T>() where T : class, IPredefinedFamilyFacade => _standardProductsByFamiliesData.TryGetCachedData(_repositoryInstanceId, out var data) && data.ProductsByFamiliesType.TryGetValue(typeof(T), out var programProducts) ? programProducts : EmptyStandardProductsByFamilyTypeData;

        /// <summary>
        /// On a miss the result wraps an empty ConstantList of outdated linear volume cache
        /// entries.
        /// </summary>
        public ProjectOutdatedLinearVolumeData GetProjectOutdatedLinearVolumeData() => _projectOutdatedLinearVolumeData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyOutdatedLinearVolumeData;

        /// <summary>
        /// On a miss the returned map has no views, so any lookup by view id finds nothing.
        /// </summary>
        public ProductInstancesOnViewWithMultipleDwgViewLayouts GetProductInstancesOnViewWithMultipleDwgViewLayouts() => _productInstancesWithMultipleDwgViewLayouts.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductInstancesOnViewWithMultipleDwgViewLayouts;

        /// <summary>
        /// On a miss the result wraps an empty ConstantList of outdated leader template entries.
        /// </summary>
        public IProjectOutdatedLeaderTemplatesData GetProjectOutdatedLeaderTemplatesData() => _projectOutdatedLeaderTemplates.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProjectOutdatedLeaderTemplatesData;

        /// <summary>
        /// On a miss the result holds no IfcAggregatingProductData.
        /// </summary>
        public IIfcModelAggregatingProductsData GetIfcModelAggregatingProductsData() => _ifcModelAggregatingProductsData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyIfcModelAggregatingProductsData;

        public ProjectDocumentationSetsData GetProjectDocumentationSetsData() => _projectDocumentationSetsData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProjectDocumentationSetsData;

        /// <summary>
        /// On a miss the marks list is empty.
        /// </summary>
        public ProjectDocumentationSetMarksData GetProjectDocumentationSetMarksData() => _projectDocumentationSetMarksData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProjectDocumentationSetMarksData;

        public ProjectSheetStampChecksData GetProjectSheetStampChecksData() => _projectSheetStampChecksData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProjectSheetStampChecksData;

        /// <summary>
        /// On a miss the result holds an empty ConstantSet of product ids.
        /// </summary>
        public ProductsWithTableTemplateData GetProductsWithTableTemplateData() => _productsWithTableTemplateData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithTableTemplateData;

        public ProjectTablesInStampsData GetProjectTablesInStampsData() => _projectTablesInStampsData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProjectTablesInStampsData;

        /// <summary>
        /// Follows the single-cache pattern. On a miss it returns the shared equipment map, which
        /// has no entries.
        /// </summary>
        public IProductsWithSingleEquipmentFamilyData GetProductsWithSingleEquipmentFamilyData() => _productsWithSingleEquipmentFamilyData.TryGetCachedData(_repositoryInstanceId, out var data) ? data : EmptyProductsWithSingleEquipmentFamilyData;
    }
}
