/*
 * Collects, after new resolving transactions are applied in a concurrent merge, nested instances
 * that refer to deprecated products, and reports them as conflicts. Detect walks every operation
 * of each new transaction. It picks owner products whose availability collection lost a reference
 * and handles each such product once. It groups the ids of their nested instances by deprecated
 * product id in a dictionary of set builders. CreateConflicts turns each group into one conflict
 * with a generated id. InvariantRestored later rechecks a stored conflict against the repository
 * to tell whether it still holds.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.DeprecatedProductAvailableInstances;
using Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using static Prisarix.Guard.ThrowIf.Argument;

namespace Eldeza.Collaboration.Merge.Detectors.DeprecatedProductAvailableInstances
{
  /// <summary>
  /// Resolved once per lifetime scope tagged with IMergeSessionLifetimeTag, so one detector and its
  /// id generator serve a whole merge session.
  /// </summary>
  [InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
  internal sealed class ConcurrentDeprecatedProductAvailableInstancesDetector
    : IConcurrentResolvingTransactionsConflictDetector<DeprecatedProductAvailableInstancesConflict>,
      IConcurrentInvariantRestorationChecker<DeprecatedProductAvailableInstancesConflict>
  {
    private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;

    /// <exception cref="ArgumentNullException">conflictIdGenerator is null.</exception>
    public ConcurrentDeprecatedProductAvailableInstancesDetector(
      IConcurrentMergeConflictIdGenerator conflictIdGenerator)
    {
      IsNull(conflictIdGenerator, nameof(conflictIdGenerator));

      _conflictIdGenerator = conflictIdGenerator;
    }

    /// <inheritdoc />
    public IEnumerable<IMergeConflict> Detect(
      MergeSessionConfiguration sessionConfiguration,
      IMergeRepositoryReadAccess readAccess,
      ReadOnlyList<Transaction> newResolvingTransactions)
    {
      IsNull(readAccess, nameof(readAccess));
      IsStructNotInitialized(newResolvingTransactions.IsValid, nameof(newResolvingTransactions));

      // Keyed by deprecated product model id; each builder gathers the ids of nested instances
      // that use that product.
      var availableInstancesByDeprecatedProduct = new Dictionary<ModelId, ConstantSet<RepositoryObjectId>.Builder>();

      FindDeprecatedInstancesInRestoredProducts(
        readAccess.RepositoryAccess,
        newResolvingTransactions,
        availableInstancesByDeprecatedProduct);

      // CreateConflicts is an iterator, so conflict ids are generated only as the caller
      // enumerates the result.
      return CreateConflicts(availableInstancesByDeprecatedProduct);
    }

    private IEnumerable<IMergeConflict> CreateConflicts(
      IReadOnlyDictionary<ModelId, ConstantSet<RepositoryObjectId>.Builder> availableInstancesByDeprecatedProduct)
    {
      foreach ((ModelId productId, ConstantSet<RepositoryObjectId>.Builder availableInstances) in
        availableInstancesByDeprecatedProduct)
      {
        // Dictionary keys are distinct, so each deprecated product yields exactly one conflict
        // holding all of its gathered instance ids.
        var conflict = new DeprecatedProductAvailableInstancesConflict(
          _conflictIdGenerator.Generate(),
          productId,
          availableInstances.MoveToConstant());

        yield return conflict;
      }
    }

    private static void FindDeprecatedInstancesInRestoredProducts(
      IRepositoryReadAccess readAccess,
      ReadOnlyList<Transaction> transactions,
      Dictionary<ModelId, ConstantSet<RepositoryObjectId>.Builder> availableInstancesByDeprecatedProduct)
    {
      // Shared across all transactions, so a product touched by several operations, even in
      // different transactions, is scanned only once.
      var processedProducts = new HashSet<ModelId>();

      foreach (Transaction transaction in transactions)
      {
        foreach (Operation operation in transaction.Operations)
        {
          // The Add call comes last, so a product is marked as processed only when the operation
          // really is an availability modification of it.
          if (operation is RemoveReferenceIdFromCollectionOperation operationData &&
            operationData.IsProductAvailabilityModification(readAccess) &&
            processedProducts.Add(operationData.CollectionOwnerId.ModelId))
          {
            ProcessRestoredProduct(
              readAccess,
              operationData.CollectionOwnerId.ModelId,
              availableInstancesByDeprecatedProduct);
          }
        }
      }
    }

    private static void ProcessRestoredProduct(
      IRepositoryReadAccess readAccess,
      ModelId restoredProductId,
      Dictionary<ModelId, ConstantSet<RepositoryObjectId>.Builder> availableInstancesByDeprecatedProduct)
    {
      // A product that cannot be found under any access strategy contributes nothing.
      if (!readAccess.TryGetProduct(restoredProductId, out var product, ObjectAccessStrategy.Any))
        return;

      foreach (var nestedInstance in product.NestedInstances)
      {
        var nestedInstanceType = nestedInstance.Product;

        if (!nestedInstanceType.IsDeprecated())
          continue;

        ModelId deprecatedProductId = nestedInstanceType.Id.ModelId;
        // Builders are created on first use, so instances from different restored products share
        // one set. For example, if products A and B each nest an instance of deprecated D, the
        // entry for D ends up with two ids.
        ConstantSet<RepositoryObjectId>.Builder availableInstances =
          availableInstancesByDeprecatedProduct.GetOrAdd(
            deprecatedProductId,
            () => ConstantSet.CreateBuilder<RepositoryObjectId>());

        availableInstances.Add(nestedInstance.Id.DataObjectId);
      }
    }

    /// <inheritdoc />
    public bool InvariantRestored(
      IMergeRepositoryReadAccess readAccess,
      DeprecatedProductAvailableInstancesConflict conflict)
    {
      IsNull(conflict, nameof(conflict));
      IsNull(readAccess, nameof(readAccess));

      IRepositoryReadAccess repositoryReadAccess = readAccess.RepositoryAccess;

      // Если продукт удалён, считаем, что конфликт больше не детектируется.
      if (!repositoryReadAccess.TryGetProduct(conflict.ProductId, out _, ObjectAccessStrategy.Any))
        return true;

      ConstantSet<RepositoryObjectId> availableInstances = conflict.AvailableInstances;

      // One instance that still exists and is still contained by the product named by its model id
      // keeps the conflict alive. True is returned only when no listed instance qualifies, which
      // includes an empty set.
      foreach (RepositoryObjectId instanceId in availableInstances)
      {
        if (repositoryReadAccess.TryGetProduct(instanceId.ModelId, out var product, ObjectAccessStrategy.Any) &&
          repositoryReadAccess.TryGetProductInstance(new ProductInstanceId(instanceId), out var productInstance) &&
          product.ContainsProductInstance(productInstance))
        {
          return false;
        }
      }

      return true;
    }
  }
}
