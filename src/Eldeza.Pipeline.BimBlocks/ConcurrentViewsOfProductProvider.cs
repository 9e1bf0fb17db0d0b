/*
 * Keeps an in-memory map from each product's model id to the ids of its views, and serves it as
 * pipeline output keyed by product. The constructor fills the map once from a repository read
 * connection. InvalidateInput then applies item-added and item-removed events of the product Views
 * collection to the map. It invalidates only the product whose set actually changed. BuildData
 * reads the map under the read lock and returns a copy, while updates take the write lock, so
 * lookups and event handling can run on different threads.
 */
using Prisarix.Common.Guard;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.Utils;
using Prisarix;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

#pragma warning disable CA1001

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentViewsOfProductProvider
    : Disposable, IConcurrentViewsOfProductProvider
{
    private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;
    /// <summary>
    /// Holds only products that had at least one view at startup or got one through an added event;
    /// a set emptied by removals stays in the map.
    /// </summary>
    private readonly Dictionary<ModelId, HashSet<RepositoryObjectId>> _viewsOfProducts;

    private readonly ReaderWriterLockSlim _lock = new ();

    public ConcurrentViewsOfProductProvider(
        IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IConcurrentRepository repository)
    {
        ThrowIf.Argument.IsNull(repository, nameof(repository));
        ThrowIf.Argument.IsNull(repoDependency, nameof(repoDependency));

        _repoDependency = repoDependency;
        _viewsOfProducts = CreateViewsOfProducts(repository);
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<ModelId> invalidator)
    {
        ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
        ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
        ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

        // When the provider reports no change for the repository events dependency, no events are
        // read at all.
        if (changedInputsProvider.ChangedInputsIsEmpty(_repoDependency))
        {
            return;
        }

        var events = evaluator
            .GetData(_repoDependency, Functional.None.Value)
            .ToReadOnly();

        foreach (var e in events)
        {
            // Only reference-collection item events that really change a view set lead to
            // invalidation; a duplicate add or the removal of an unknown view returns false and is
            // skipped.
            if (e.EventArgs is not ReferenceCollectionFieldItemChangedEventArgs
                    collectionEvent ||
                !TryUpdateViewsCollection(collectionEvent))
            {
                continue;
            }

            // The invalidated output is the product that owns the changed Views field, the same
            // key used in the map.
            invalidator.InvalidateOutput(collectionEvent.ToObjectId.DataObjectId.ModelId);
        }
    }

    public IReadOnlyCollection<RepositoryObjectId> BuildData(
        ModelId input,
        Optional<IReadOnlyCollection<RepositoryObjectId>> currentResult,
        IDependenciesEvaluator evaluator)
    {
        using var _ = _lock.UsingReadLock();

        if (_viewsOfProducts.TryGetValue(input, out var viewsOfProduct))
        {
            // Copies the set to an array while the read lock is held, so later writes by
            // TryUpdateViewsCollection cannot alter what the caller received.
            return viewsOfProduct.ToArray();
        }

        // A product never seen with a view gives an empty collection rather than an error.
        return [];
    }

    public void AskForPrefetch(ModelId input, IPrefetcher evaluator)
    {
    }

    private bool TryUpdateViewsCollection(
        ReferenceCollectionFieldItemChangedEventArgs collectionEvent)
    {
        // Events on other fields are rejected before the write lock is taken.
        if (collectionEvent.ToFieldId != ProductDataFieldIds.Views)
        {
            return false;
        }

        var objectId = collectionEvent.ToObjectId.DataObjectId.ModelId;
        var referencedObjectId = collectionEvent.ReferencedObjectId.DataObjectId;

        using var _ = _lock.UsingWriteLock();

        // Follows HashSet semantics: adding an id already present or removing one that is absent
        // yields false, and any other event subtype also yields false. Example: product P holds
        // {V1}; an added event for V1 returns false, while an added event for V2 returns true and
        // P's set becomes {V1, V2}.
        return collectionEvent switch
        {
            ReferenceCollectionFieldItemAddedEventArgs =>
                _viewsOfProducts
                    .GetOrAdd(objectId, () => [])
                    .Add(referencedObjectId),

            ReferenceCollectionFieldItemRemovedEventArgs =>
                _viewsOfProducts.TryGetValue(objectId, out var viewIds) &&
                viewIds.Remove(referencedObjectId),

            _ => false
        };
    }

    private static Dictionary<ModelId, HashSet<RepositoryObjectId>>
        CreateViewsOfProducts(
            IConcurrentRepository repository)
    {
        // The connection lives only for this initial scan and is disposed when the method returns.
        using var readConnection = repository.ReadConnection(true);

        var result = new Dictionary<ModelId, HashSet<RepositoryObjectId>>();

        var productCollection = readConnection
            .GetProducts()
            .ToReadOnly();

        foreach (var product in productCollection)
        {
            // Products without views are left out, so BuildData answers them with an empty
            // collection.
            if (!product.ModelViewsRead.Any())
            {
                continue;
            }

            result.Add(
                product.ProductId,
                CreateViewIds(product.ModelViewsRead));
        }

        return result;
    }

    private static HashSet<RepositoryObjectId> CreateViewIds(
        IEnumerable<IReadOnlyProductView> views)
    {
        var hashSet = new HashSet<RepositoryObjectId>();

        foreach (var view in views)
        {
            hashSet.Add(view.Id.DataObjectId);
        }

        return hashSet;
    }

    protected override void FreeManagedResources()
    {
        base.FreeManagedResources();
        // The lock is disposed after the base cleanup; reads and updates must not run after
        // disposal.
        _lock.Dispose();
    }
}
