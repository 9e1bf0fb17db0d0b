/*
 * Keeps an in-memory map from a product to the ids of that product's instances that sit on the top
 * level of other products. The constructor fills the map with one pass over the repository. After
 * that, the base class turns repository events into TryAddProductInstance and
 * TryRemoveProductInstance calls, which edit the map under a write lock, while BuildData reads it
 * under a read lock. GetChangedModel tells the base which output a change affects.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Gives, for a product, its instances placed on the top level of other products (the products'
/// nested instances whose product it is). The map is filled once from the repository and then kept
/// current from the instances added to and removed from products.
/// </summary>
public sealed class ConcurrentTopInstancesOfProductProvider :
    NestedInstancesInvalidator,
    IConcurrentTopInstancesOfProductProvider
{
    /// <summary>
    /// A HashSet per product means that adding an instance already in the set changes nothing, and
    /// Add reports false.
    /// </summary>
    private readonly Dictionary<ModelId, HashSet<RepositoryObjectId>> _topInstancesByProduct;
    /// <summary>
    /// Guards the map against concurrent reads and event-driven writes; it is disposed in
    /// FreeManagedResources.
    /// </summary>
    private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

    public ConcurrentTopInstancesOfProductProvider(
        IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency,
        IConcurrentRepository repository)
        : base(repoDependency, productOfInstanceDependency)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _topInstancesByProduct = CreateTopInstancesByProductCollection(repository);
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<ModelId> invalidator)
    {
        InternalInvalidateInput(changedInputsProvider, evaluator, invalidator);
    }

    public ConstantList<RepositoryObjectId> BuildData(
        ModelId input,
        Optional<ConstantList<RepositoryObjectId>> currentResult,
        IDependenciesEvaluator evaluator)
    {
        using (_lock.UsingReadLock())
        {
            // A product with no entry, or whose last instance was removed, yields an empty list;
            // currentResult is not used.
            return _topInstancesByProduct.TryGetValue(input, out HashSet<RepositoryObjectId>? instances)
                ? instances.ToConstantList()
                : ConstantList<RepositoryObjectId>.Empty;
        }
    }

    public void AskForPrefetch(ModelId input, IPrefetcher evaluator)
    {
        // BuildData reads the map only; nothing is worth reading ahead.
    }

    /// <summary>
    /// The affected output is the product the instance is of, which is the same key the map is
    /// edited under, so the invalidated output matches the entry that changed.
    /// </summary>
    protected override ModelId GetChangedModel(
        ReferenceCollectionFieldItemChangedEventArgs eventArgs,
        ModelId productOfInstance) => productOfInstance;

    protected override bool TryAddProductInstance(
        ReferenceCollectionFieldItemAddedEventArgs eventArgs,
        ModelId productOfInstance)
    {
        Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

        using (_lock.UsingWriteLock())
        {
            // The first instance of a product creates that product's set, and the returned bool is
            // false when the id was already present.
            return _topInstancesByProduct
                .GetOrAdd(productOfInstance, static () => new HashSet<RepositoryObjectId>())
                .Add(eventArgs.ReferencedObjectId.DataObjectId);
        }
    }

    protected override bool TryRemoveProductInstance(
        ReferenceCollectionFieldItemRemovedEventArgs eventArgs,
        ModelId productOfInstance)
    {
        Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

        using (_lock.UsingWriteLock())
        {
            // Returns false when the product has no entry or the id is not in its set. A set that
            // has been emptied stays in the map.
            return _topInstancesByProduct.TryGetValue(productOfInstance, out HashSet<RepositoryObjectId>? instances) &&
                   instances.Remove(eventArgs.ReferencedObjectId.DataObjectId);
        }
    }

    protected override void FreeManagedResources()
    {
        base.FreeManagedResources();
        _lock.Dispose();
    }

    private static Dictionary<ModelId, HashSet<RepositoryObjectId>> CreateTopInstancesByProductCollection(
        IConcurrentRepository repository)
    {
        using IRepositoryReadConnection connection = repository.ReadConnection(true);

        var result = new Dictionary<ModelId, HashSet<RepositoryObjectId>>();
        foreach (IReadOnlyProduct product in connection.GetProducts().ToReadOnly())
        {
            foreach (IReadOnlyProductInstance nestedInstance in product.NestedInstances)
            {
                // The key is the instance's own product, not the product that contains it. For
                // example, if product A nests instance i of product B, the map gets B mapped to
                // {i}.
                result.GetOrAdd(nestedInstance.Product.ProductId, static () => new HashSet<RepositoryObjectId>())
                    .Add(nestedInstance.Id.DataObjectId);
            }
        }

        return result;
    }
}
