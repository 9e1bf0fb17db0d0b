/*
 * Finds products deprecated in one branch whose use continues in the other branch. A product
 * counts as deprecated when an availability-changing reference add on it is not later undone by a
 * remove in the same branch. A deprecation is reported when the opposite branch's operations still
 * use or modify that product, or an object that references it. Detect builds a
 * product-to-operation map for each branch and passes both maps, with the merged operations, to
 * the shared helper. It then pairs local deprecations with other-branch operations, and
 * other-branch deprecations with local operations. Matching operations are gathered per product in
 * a builder, and only builders whose TryBuild succeeds yield a conflict.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductUsedInOppositeBranch;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Collaboration.Merge.Detectors.DeprecatedProductUsedInOppositeBranch;

/// <summary>
/// The container attribute ties one detector instance to each matching merge-session lifetime
/// scope, so the injected providers are shared across every Detect call made within that scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentDeprecatedProductUsedInOppositeBranchDetector : IConcurrentMergedTransactionsConflictDetector<DeprecatedProductUsedInOppositeBranchConflict>
{
    /// <summary>
    /// Called once per emitted conflict, at the moment the conflict is enumerated rather than when
    /// Detect returns.
    /// </summary>
    private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;
    /// <summary>
    /// Reports which models and objects an operation uses or modifies; those are the only links
    /// used to match operations to deprecated products.
    /// </summary>
    private readonly IConcurrentOperationDependenciesProvider _operationDependenciesProvider;
    /// <summary>
    /// Supplies the objects that reference a deprecated product, so operations on those objects
    /// also count as conflicting.
    /// </summary>
    private readonly IConcurrentBackwardReferenceProvider _backwardReferenceProvider;

    public ConcurrentDeprecatedProductUsedInOppositeBranchDetector(IConcurrentMergeConflictIdGenerator conflictIdGenerator,
                                                                   IConcurrentOperationDependenciesProvider operationDependenciesProvider,
                                                                   IConcurrentBackwardReferenceProvider backwardReferenceProvider)
    {
        Guard.ThrowIf.Argument.IsNull(conflictIdGenerator, nameof(conflictIdGenerator));
        Guard.ThrowIf.Argument.IsNull(backwardReferenceProvider, nameof(backwardReferenceProvider));
        Guard.ThrowIf.Argument.IsNull(operationDependenciesProvider, nameof(operationDependenciesProvider));

        _conflictIdGenerator = conflictIdGenerator;
        _operationDependenciesProvider = operationDependenciesProvider;
        _backwardReferenceProvider = backwardReferenceProvider;
    }

    public MergeConflictsCategory Order => MergeConflictsCategory.DeprecatedUsedProduct;

    /// <summary>
    /// The two FindDeprecatedProducts calls and the helper run as soon as Detect is called.
    /// Everything after that is deferred, because CreateConflicts is an iterator. Enumerating the
    /// result twice reruns the matching and draws fresh conflict ids each time.
    /// </summary>
    public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        var mergedOperations = sessionConfiguration.MergedOperations;
        var localDeprecatedProducts = FindDeprecatedProducts(mergedOperations.LocalOperations, readAccess.RepositoryAccess);
        var otherDeprecatedProducts = FindDeprecatedProducts(mergedOperations.OtherOperations, readAccess.RepositoryAccess);
        CollectionsHelper.RemoveDuplicatingKeysAndOperationsCommonForBothBranches(localDeprecatedProducts, otherDeprecatedProducts,
                                                                                  mergedOperations);

        // The boolean records which branch deprecated the product: true for local deprecations
        // checked against other-branch operations, false for the reverse pass on the next line.
        var conflicts = CreateConflicts(localDeprecatedProducts, mergedOperations.OtherOperations, true, readAccess, mergedOperations);
        var result = CreateConflicts(otherDeprecatedProducts, mergedOperations.LocalOperations, false, readAccess, mergedOperations);

        return conflicts.Concat(result);
    }

    private IEnumerable<IMergeConflict> CreateConflicts(Dictionary<ModelId, OperationWithId<AddReferenceIdToCollectionOperation>> deprecatedProducts, ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
                                                        bool productsDeprecatedInLocal, IMergeRepositoryReadAccess readAccess, MergedOperations mergedOperations)
    {
        // A product that no opposite-branch operation touches gets no builder, so it produces no
        // conflict.
        var conflictingOperationsByProductId = FindConflictingOperations(deprecatedProducts, oppositeBranchOperations, readAccess, mergedOperations);
        foreach (var (productId, operationsBuilder) in conflictingOperationsByProductId)
        {
            // A builder whose TryBuild fails is skipped silently, so a product with gathered
            // operations can still end up without a conflict.
            if (operationsBuilder.TryBuild(out var conflictingOperations))
            {
                var conflict = new DeprecatedProductUsedInOppositeBranchConflict(_conflictIdGenerator.Generate(), productId, conflictingOperations, productsDeprecatedInLocal);
                yield return conflict;
            }
        }
    }

    /// <summary>
    /// Product-level matches are collected before instance-level ones into the same builders. One
    /// operation can therefore be added more than once for a product, for example when it touches
    /// both the product and one of its instances. Such repeats are left to the builder to
    /// reconcile.
    /// </summary>
    private Dictionary<ModelId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon> FindConflictingOperations(Dictionary<ModelId, OperationWithId<AddReferenceIdToCollectionOperation>> deprecatedProducts,
                                                                                                                           ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
                                                                                                                           IMergeRepositoryReadAccess readAccess, MergedOperations mergedOperations)
    {
        var conflictingOperationsByProduct = new Dictionary<ModelId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon>();
        FindConflictingOperationsOnProduct(deprecatedProducts, oppositeBranchOperations, conflictingOperationsByProduct, mergedOperations);
        FindConflictingOperationsOnProductInstances(deprecatedProducts, oppositeBranchOperations, conflictingOperationsByProduct, mergedOperations, readAccess);

        return conflictingOperationsByProduct;
    }
    private void FindConflictingOperationsOnProduct(Dictionary<ModelId, OperationWithId<AddReferenceIdToCollectionOperation>> deprecatedProducts,
                                                    ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
                                                    Dictionary<ModelId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon> conflictingOperationsByProduct,
                                                    MergedOperations mergedOperations)
    {
        foreach (var operation in oppositeBranchOperations)
        {
            var usedInOperationProductIds = _operationDependenciesProvider.ProvideUsedModels(operation.Operation);
            var modifiedInOperationProductIds = _operationDependenciesProvider.ProvideModifiedModels(operation.Operation);
            // Used and modified ids are concatenated without removing duplicates, so a product
            // that is both used and modified adds the same operation twice.
            var allModelsTouchedInOperation = usedInOperationProductIds.Concat(modifiedInOperationProductIds);

            foreach (var productId in allModelsTouchedInOperation)
            {
                if (deprecatedProducts.ContainsKey(productId))
                {
                    conflictingOperationsByProduct
                        .GetOrAdd(productId, () => new OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon(mergedOperations)).Add(operation);
                }
            }
        }
    }

    private void FindConflictingOperationsOnProductInstances(Dictionary<ModelId, OperationWithId<AddReferenceIdToCollectionOperation>> deprecatedProducts,
                                                             ConstantList<OperationWithId<Operation>> oppositeBranchOperations,
                                                             Dictionary<ModelId, OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon> conflictingOperationsByProduct,
                                                             MergedOperations mergedOperations, IMergeRepositoryReadAccess readAccess)
    {
        // The instance map is built once from the repository, before any opposite-branch operation
        // is scanned.
        var instancesToProductIds = MapInstancesToProduct(deprecatedProducts, readAccess.RepositoryAccess);
        foreach (var operation in oppositeBranchOperations)
        {
            var usedInOperationInstanceIds = _operationDependenciesProvider.ProvideUsedObjects(operation.Operation);
            var modifiedInOperationInstanceIds = _operationDependenciesProvider.ProvideModifiedObjects(operation.Operation);
            var allObjectsTouchedInOperation = usedInOperationInstanceIds.Concat(modifiedInOperationInstanceIds);

            foreach (var instanceId in allObjectsTouchedInOperation)
            {
                // Only objects that reference a deprecated product are found here. Each one is
                // filed under that product, not under its own id.
                if (instancesToProductIds.TryGetValue(instanceId, out var productId))
                {
                    conflictingOperationsByProduct
                        .GetOrAdd(productId, () => new OperationsListBuilderKeepingOnlyLastOverlappingAndRemovingCommon(mergedOperations)).Add(operation);
                }
            }
        }
    }

    /// <summary>
    /// Maps each object that holds a top-level backward reference to a deprecated product onto that
    /// product. For example, if P1 is referenced by O1 and O2, the map is {O1: P1, O2: P1}. Because
    /// Dictionary.Add is used, every object id must occur only once across all deprecated products;
    /// a repeat throws ArgumentException.
    /// </summary>
    private Dictionary<RepositoryObjectId, ModelId> MapInstancesToProduct(Dictionary<ModelId, OperationWithId<AddReferenceIdToCollectionOperation>> productIds,
                                                                          IRepositoryReadAccess readAccess)
    {
        var instancesToProduct = new Dictionary<RepositoryObjectId, ModelId>();
        foreach (var (productId, _) in productIds)
        {
            // The product is read with Any and GetProduct rather than a Try call, so a
            // deprecated product here is expected to still be readable in the repository.
            var product = readAccess.GetProduct(productId, ObjectAccessStrategy.Any);
            var backwardReferences = _backwardReferenceProvider.GetTopLevelBackwardReferences(product, readAccess, ObjectAccessStrategy.Any);
            foreach (var reference in backwardReferences)
            {
                instancesToProduct.Add(reference.Id.DataObjectId, productId);
            }
        }

        return instancesToProduct;
    }

    /// <summary>
    /// Replays a branch's operations in order, keyed by the model id of the collection owner.
    /// TryAdd keeps the first add and a remove drops the entry. For example, add P1 (a), add P1
    /// (b), remove P1, add P2 gives {P2}, while a later add P1 (c) would bring P1 back with c.
    /// Element operations of other kinds are ignored, even when the availability check returns true
    /// for them.
    /// </summary>
    private static Dictionary<ModelId, OperationWithId<AddReferenceIdToCollectionOperation>> FindDeprecatedProducts(
        ReadOnlyList<OperationWithId<Operation>> operations, IRepositoryReadAccess readAccess)
    {
        var toCheck = new Dictionary<ModelId, OperationWithId<AddReferenceIdToCollectionOperation>>();
        foreach (var operation in operations)
        {
            if (operation.Operation is CollectionElementOperation elementOperation &&
                elementOperation.IsProductAvailabilityModification(readAccess))
            {
                if (elementOperation is AddReferenceIdToCollectionOperation addReferenceIdOperation)
                {
                    toCheck.TryAdd(addReferenceIdOperation.CollectionOwnerId.ModelId, operation.To<AddReferenceIdToCollectionOperation>());
                    continue;
                }

                if (elementOperation is RemoveReferenceIdFromCollectionOperation removeReferenceIdOperation)
                {
                    toCheck.Remove(removeReferenceIdOperation.CollectionOwnerId.ModelId);
                }
            }
        }

        return toCheck;
    }
}
