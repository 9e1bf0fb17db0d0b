/*
 * Builds graphic data for a product instance and every instance nested under it, for one target
 * view. Create first walks the tree top-down. For each instance it computes a filter result from
 * that instance's product filters, the view's document filters and its parent's result, and stores
 * it by instance id. It then walks the tree bottom-up, so each instance is built after its nested
 * instances and receives their entries. Each node combines its graphic model, current-system data,
 * visibility for the target view and drawable family data into an uncached entry. The returned
 * entry is the top instance's.
 */
using System.Collections.Immutable;

using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Filters;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.ProductInstanceGraphicDataCreating;

/// <summary>
/// A creator of product instance graphic data.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProductInstanceDataCreator : IConcurrentProductInstanceDataCreator
{
    #region Private fields

    /// <summary>
    /// Creates one data entry for each drawable family facade of an instance.
    /// </summary>
    private readonly IConcurrentDrawableFamiliesDataCreator _drawableFamiliesDataCreator;
    /// <summary>
    /// Drives both tree walks: preorder for filtering and postorder for building.
    /// </summary>
    private readonly IProductTraverser _productTraverser;
    /// <summary>
    /// Decides each instance's filter result from its own filters, the view's filters and its
    /// parent's result.
    /// </summary>
    private readonly IProductInstanceFilter _productInstanceFilter;

    #endregion


    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ConcurrentProductInstanceDataCreator" /> class.
    /// </summary>
    /// <param name="drawableFamiliesDataCreator">An object, that will be used for creating instance of the
    ///     <see cref="IDrawableFamilyData" /> entries.</param>
    /// <param name="productInstanceFilter">A filter for products.</param>
    /// <param name="productTraverser">A product tree traverser.</param>
    public ConcurrentProductInstanceDataCreator(IConcurrentDrawableFamiliesDataCreator drawableFamiliesDataCreator,
        IProductInstanceFilter productInstanceFilter, IProductTraverser productTraverser)
    {
        ThrowIf.Argument.IsNull(productTraverser);
        ThrowIf.Argument.IsNull(productInstanceFilter);
        ThrowIf.Argument.IsNull(drawableFamiliesDataCreator);

        _drawableFamiliesDataCreator = drawableFamiliesDataCreator;
        _productInstanceFilter = productInstanceFilter;
        _productTraverser = productTraverser;
    }

    #endregion


    #region Interface implementations

    /// <inheritdoc cref="IConcurrentProductInstanceDataCreator" />
    public IDataCacheEntry<IProductInstanceData> Create(IRepositoryReadAccess readConnection,
        IReadOnlyProductInstance productInstance, IReadOnlyProductView targetView,
        ConstantList<IFamilyFilter> familyFilters)
    {
        // familyFilters is a struct; a default-constructed one reports IsValid false and is
        // rejected here.
        ThrowIf.Argument.IsStructNotInitialized(familyFilters.IsValid);
        ThrowIf.Argument.IsNull(targetView);
        ThrowIf.Argument.IsNull(readConnection);
        ThrowIf.Argument.IsNull(productInstance);

        // The filter pass must finish before the build pass, because the builder looks up each
        // instance's result by id. That lookup relies on both walks visiting the same instances.
        var productInstancesFilterResults = GetProductInstancesFilterResults(productInstance,
            targetView,
            familyFilters);
        // For each node the builder calls the private Create overload with the entries of the
        // node's nested instances, which are already built.
        var instanceBuilder = new ProductInstanceDataBuilder<IDataCacheEntry<IProductInstanceData>>(
            (instance, nestedInstancesData) => Create(readConnection,
                instance,
                productInstancesFilterResults[instance.Id],
                targetView.Id,
                nestedInstancesData));

        // A postorder walk builds children before their parent, so nestedInstancesData is complete
        // when a parent is built.
        return _productTraverser.PostorderTraversal(productInstance, instanceBuilder);
    }

    #endregion


    #region Private methods

    private ConstantDictionary<ProductInstanceId, ProductInstanceFilterResult> GetProductInstancesFilterResults(
        IReadOnlyProductInstance topProductInstance, IReadOnlyProductView targetView,
        ConstantList<IFamilyFilter> familyFilters)
    {
        // The top instance starts from NotSet with the caller's family filters. Each nested
        // instance then starts from the result of its parent.
        var topFilterResult = new ProductInstanceFilterResult(FilteringByFamilyResult.NotSet, familyFilters);
        // The view's document filters are read once and shared by every instance in the tree.
        var viewFilteringFamilies = targetView.GetPredefinedFacades<IViewDocumentFilter>().ToArray();
        var filterResultsBuilder = ConstantDictionary.CreateBuilder<ProductInstanceId, ProductInstanceFilterResult>();

        _productTraverser.PreorderTraversal(topProductInstance, topFilterResult,
            (composition, parentFilterResult, builder) =>
            {
                var instance = (IReadOnlyProductInstance)composition;
                var filterResult = GetProductInstanceFilterResult(instance,
                    viewFilteringFamilies,
                    parentFilterResult);
                filterResultsBuilder.Add(new ProductInstanceId(composition.Id), filterResult);

                // The instance's own result is stored as the additional data for its nested nodes,
                // so each child is filtered with its parent's result as input.
                return builder.SetAdditionalDataToCurrentAndVisitNestedNodes(filterResult);
            });

        // The collected results become a constant dictionary keyed by instance id, used by the
        // build pass.
        return filterResultsBuilder.MoveToConstant();
    }


    private IDataCacheEntry<IProductInstanceData> Create(IRepositoryReadAccess readConnection,
        IReadOnlyProductInstance productInstance, ProductInstanceFilterResult filteringResult,
        ViewId targetViewId, IReadOnlyList<IDataCacheEntry<IProductInstanceData>> nestedInstancesData)
    {
        // The graphic model facade is fetched through GetPredefinedFacadeOrThrow. The system and
        // drawable facades below are fetched by methods that allow them to be absent.
        var graphicModel = CachelessDataCacheEntry.FromData(productInstance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>());
        var systemData = CreateSystemDataCacheEntry(productInstance, readConnection);
        var visibilityData = GetProductInstanceVisibilityData(filteringResult, targetViewId);
        // One entry is built per IDrawable facade; an instance with none gets an empty list.
        var drawableFamiliesData = productInstance.GetPredefinedFacades<IDrawable>()
            .Select(family => _drawableFamiliesDataCreator.Create(family,
                readConnection))
            .ToList();

        // Grip groups and trace axes are left empty, and the last argument is passed as null.
        var data = new ProductInstanceData(graphicModel,
            nestedInstancesData,
            visibilityData,
            drawableFamiliesData,
            Array.Empty<IDataCacheEntry<GripGroup>>(),
            Array.Empty<IDataCacheEntry<CenteredTraceAxis>>(),
            systemData,
            null);

        // The entry is keyed by the instance id in untyped form, unlike the graphic model and
        // system entries, which are built from data alone.
        return CachelessDataCacheEntry.FromData<IProductInstanceData>(productInstance.Id.AsUntyped(), data);
    }


    private static IDataCacheEntry<ICurrentSystemData> CreateSystemDataCacheEntry(IReadOnlyProductInstance instance,
        IRepositoryReadAccess connection)
    {
        // An instance without a current-system selection gets an empty system entry, not a
        // failure.
        if (!instance.TryGetPredefinedFacade<ICurrentSystemSelection>(out var facade))
        {
            return CachelessDataCacheEntry.Empty<ICurrentSystemData>();
        }

        // If the connection cannot find the product named by the selection's SystemId.ModelId, the
        // result is also an empty entry.
        if (!connection.TryGetProduct(facade.SystemId.ModelId, out var systemOwner))
        {
            return CachelessDataCacheEntry.Empty<ICurrentSystemData>();
        }

        // The found product is then expected to carry an ISystem facade; it is fetched through
        // GetPredefinedFacadeOrThrow.
        var systemFacade = systemOwner.GetPredefinedFacadeOrThrow<ISystem>();

        var systemData = new SystemData(systemFacade);
        var data = new CurrentSystemData(CachelessDataCacheEntry.FromData(systemData));

        return CachelessDataCacheEntry.FromData<ICurrentSystemData>(data);
    }


    private ProductInstanceFilterResult GetProductInstanceFilterResult(IReadOnlyProductInstance productInstance,
        IReadOnlyList<IViewDocumentFilter> viewFilteringFamilies, ProductInstanceFilterResult parentFilterResult)
    {
        // The instance's own product filters are passed as an array, along with the view's filters
        // and the parent's result. The filter service decides the outcome.
        var productFilters = productInstance.GetPredefinedFacades<IProductFilter>();

        return _productInstanceFilter.IsInstanceFiltered(productFilters.ToArray(),
            viewFilteringFamilies,
            parentFilterResult);
    }


    private static IDataCacheEntry<IProductInstanceVisibilityData> GetProductInstanceVisibilityData(
        ProductInstanceFilterResult visibilityResult, ViewId viewId)
    {
        // The data lists the views the instance is filtered on: the target view when family
        // filtering denied the instance; an allowed or undecided result lists none.
        var data = new ProductInstanceVisibilityData(visibilityResult.FilterResult == FilteringByFamilyResult.Denied
            ? ImmutableArray.Create(viewId)
            : ImmutableArray<ViewId>.Empty);

        return CachelessDataCacheEntry.FromData(data);
    }

    #endregion
}
