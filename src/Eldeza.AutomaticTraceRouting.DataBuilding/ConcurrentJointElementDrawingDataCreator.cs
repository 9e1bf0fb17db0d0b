/*
 * Builds cacheless drawing data for a joint element's product as a tree of product instance data.
 * Every top-level nested instance is walked by the product traverser. For each visited instance,
 * CreateForProductInstance combines that instance's space graphic model and drawable families with
 * the data already built for its children. The product itself then becomes the root entry, with an
 * empty instance id, a space model that holds only the joint's transformation, and the product's
 * own drawable families. Every entry wraps data directly through CachelessDataCacheEntry.
 */
using System.Collections.Immutable;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.AutomaticTraceRouting.DataBuilding;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementDrawingDataCreator : IConcurrentJointElementDrawingDataCreator
{
    private readonly IConcurrentDrawableFamiliesDataCreator _drawableFamiliesDataCreator;
    private readonly IProductTraverser _productTraverser;

    public ConcurrentJointElementDrawingDataCreator(
        IConcurrentDrawableFamiliesDataCreator drawableFamiliesDataCreator,
        IProductTraverser productTraverser)
    {
        Guard.ThrowIf.Argument.IsNull(productTraverser);
        Guard.ThrowIf.Argument.IsNull(drawableFamiliesDataCreator);

        _drawableFamiliesDataCreator = drawableFamiliesDataCreator;
        _productTraverser = productTraverser;
    }

    public IDataCacheEntry<IDrawableObjectData> Create(IRepositoryReadAccess readConnection,
        IReadOnlyProduct product, Prisarix.Common.ValueObjects.Common.TransformationMatrix transformation)
    {
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(transformation);
        Guard.ThrowIf.Argument.IsNull(readConnection);

        // The callback takes an instance plus the list of data built for its nested instances, and
        // routes both through the same composition method as the root.
        var instanceDataBuilder = new ProductInstanceDataBuilder<IDataCacheEntry<IProductInstanceData>>(
            (instance, data) => CreateForProductInstance(readConnection, instance, data));

        // One traversal runs per top-level nested instance; the resulting list keeps the order of
        // product.NestedInstances.
        List<IDataCacheEntry<IProductInstanceData>> nestedInstancesData = product.NestedInstances
            .Select(productInstance => _productTraverser.PostorderTraversal(productInstance, instanceDataBuilder))
            .ToList();

        // The root is not a product instance, so ProductInstanceId.Empty stands in for its id, and
        // its placement comes from the joint transformation rather than a facade.
        return CreateForProductInstanceComposition(
            readConnection,
            ProductInstanceId.Empty,
            new JointElementSpaceGraphicModel(transformation),
            product.GetPredefinedFacades<IDrawable>(),
            nestedInstancesData);
    }

    private IDataCacheEntry<IProductInstanceData> CreateForProductInstanceComposition(
        IRepositoryReadAccess readConnection, ProductInstanceId instanceId,
        ISpaceGraphicModel spaceGraphicModel, IEnumerable<IDrawable> drawableFamilies,
        IReadOnlyList<IDataCacheEntry<IProductInstanceData>> nestedInstancesData)
    {
        // ToList converts every drawable family immediately, using the same read connection as the
        // rest of the tree.
        List<IDataCacheEntry<IDrawableFamilyData>> drawableFamiliesData = drawableFamilies
            .Select(family => _drawableFamiliesDataCreator.Create(family, readConnection))
            .ToList();

        ProductInstanceData instanceData = CreateProductInstanceData(
            CachelessDataCacheEntry.FromData<ISpaceGraphicModel>(spaceGraphicModel), nestedInstancesData, drawableFamiliesData);

        // The entry is keyed by the instance id in untyped form; for the root this is the empty
        // id.
        return CachelessDataCacheEntry.FromData<IProductInstanceData>(instanceId.AsUntyped(), instanceData);
    }

    private IDataCacheEntry<IProductInstanceData> CreateForProductInstance(IRepositoryReadAccess readConnection, IReadOnlyProductInstance instance,
        IReadOnlyList<IDataCacheEntry<IProductInstanceData>> nestedInstancesData)
    {
        // Nested instances must expose an ISpaceGraphicModel facade; their placement comes from
        // it, unlike the root's.
        ISpaceGraphicModel spaceGraphicModel = instance.GetPredefinedFacadeOrThrow<ISpaceGraphicModel>();
        return CreateForProductInstanceComposition(readConnection,
            instance.Id, spaceGraphicModel,
            instance.GetPredefinedFacades<IDrawable>(), nestedInstancesData);
    }

    private static ProductInstanceData CreateProductInstanceData(
        IDataCacheEntry<ISpaceGraphicModel> spaceGraphicModel,
        IReadOnlyList<IDataCacheEntry<IProductInstanceData>> nestedInstancesData,
        IReadOnlyList<IDataCacheEntry<IDrawableFamilyData>> drawableFamiliesData)
    {
        // Every instance gets the shared empty visibility entry, no grip groups and no centered
        // trace axes, and the last two arguments are null.
        return new ProductInstanceData(
            spaceGraphicModel,
            nestedInstancesData,
            EmptyVisibilityDataCacheEntry,
            drawableFamiliesData,
            Array.Empty<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>>(),
            Array.Empty<IDataCacheEntry<CenteredTraceAxis>>(),
            null, null);
    }

    /// <summary>
    /// A single static entry with an empty view list is reused by every instance this class builds.
    /// </summary>
    private static readonly IDataCacheEntry<IProductInstanceVisibilityData> EmptyVisibilityDataCacheEntry =
        CachelessDataCacheEntry.FromData<IProductInstanceVisibilityData>(
            new ProductInstanceVisibilityData(ImmutableArray<ViewId>.Empty));

    /// <summary>
    /// A minimal space graphic model carrying only the joint transformation; its FamilyId is Empty
    /// because it does not come from any family.
    /// </summary>
    private sealed record JointElementSpaceGraphicModel(Prisarix.Common.ValueObjects.Common.TransformationMatrix Transformation)
        : ISpaceGraphicModel
    {
        public FamilyId FamilyId => FamilyId.Empty;
    }
}
