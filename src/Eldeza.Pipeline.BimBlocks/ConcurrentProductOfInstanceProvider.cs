/*
 * Maps each product instance id to the id of its product, so that BuildData can answer "which
 * product does this instance belong to" from memory. The map is seeded in the constructor from the
 * nested instances of every product read through one repository connection. After that,
 * InvalidateInput reads the repository dependency's event batches and keeps the map current in two
 * ways. An instance whose product reference is set is updated at once. An instance id newly added
 * to a product's instance collection is looked up in the repository after the batch, but only if
 * the map does not already hold it.
 */
using System.Collections.Concurrent;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentProductOfInstanceProvider : IConcurrentProductOfInstanceProvider
{
    private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;
    private readonly IConcurrentRepository _repository;

    /// <summary>
    /// A ConcurrentDictionary, so lookups in BuildData and writes from event handling need no
    /// separate lock; the set built in InvalidateInput uses the same comparer, so membership checks
    /// against these keys agree.
    /// </summary>
    private readonly ConcurrentDictionary<ProductInstanceId, ProductId> _productIdByInstanceId =
        new(ProductInstanceIdAsRepositoryObjectIdWithoutGeneratedPartComparer.Instance);

    /// <summary>
    /// The map is filled right here, so the provider can answer BuildData as soon as it is
    /// constructed.
    /// </summary>
    public ConcurrentProductOfInstanceProvider(IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(repoDependency);

        _repoDependency = repoDependency;
        _repository = repository;
        FillState();
    }

    public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator,
        IOutputInvalidator<RepositoryObjectId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        // Collects ids of instances added to a product's instance collection; duplicates within a
        // batch collapse, so each is looked up at most once.
        HashSet<ProductInstanceId> changedProductInstanceIds =
            new(ProductInstanceIdAsRepositoryObjectIdWithoutGeneratedPartComparer.Instance);

        // Each instance whose product the events set is invalidated, so the blocks that read its
        // product learn of the change.
        foreach (None input in changedInputsProvider.GetChangedInputs(_repoDependency))
        {
            // Each changed input yields the events recorded for it, and they are processed in
            // order.
            foreach (RepositoryEvent @event in evaluator.GetData(_repoDependency, input).ToReadOnly())
            {
                // Only product-instance targets qualify here; which field was set is checked
                // inside CheckIfProductFieldSet.
                if (@event.EventArgs is SingleReferenceFieldSetEventArgs singleReferenceFieldSetEventArgs &&
                    @event.TargetType.IsAssignableTo(typeof(IProductInstance)))
                {
                    CheckIfProductFieldSet(singleReferenceFieldSetEventArgs, invalidator);
                }

                // For this event the referenced object is the instance that was added, so its id
                // is wrapped as a ProductInstanceId.
                if (@event.EventArgs is ReferenceCollectionFieldItemAddedEventArgs referenceCollectionFieldItemAddedEventArgs &&
                    referenceCollectionFieldItemAddedEventArgs.ToFieldId == ProductDataFieldIds.ProductInstances &&
                    @event.TargetType.IsAssignableTo(typeof(IProduct)))
                {
                    changedProductInstanceIds.Add(new ProductInstanceId(
                        referenceCollectionFieldItemAddedEventArgs.ReferencedObjectId));
                }
            }
        }

        // Run after every event is seen, so that an instance whose product field was also set in
        // this batch is already mapped and needs no repository read.
        SetProductFieldIfNeeded(changedProductInstanceIds, invalidator);
    }

    /// <summary>
    /// currentResult and evaluator are not used; for example a mapped instance yields
    /// Optional(product's RepositoryObjectId), an unknown one yields None.
    /// </summary>
    public Optional<RepositoryObjectId> BuildData(RepositoryObjectId input,
        Optional<Optional<RepositoryObjectId>> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        if (_productIdByInstanceId.TryGetValue(new ProductInstanceId(input), out ProductId productId))
        {
            return new Optional<RepositoryObjectId>(productId.RepositoryObjectId);
        }

        return Optional<RepositoryObjectId>.None;
    }

    /// <summary>
    /// Nothing to prefetch: BuildData reads only the in-memory map.
    /// </summary>
    public void AskForPrefetch(RepositoryObjectId input, IPrefetcher evaluator)
    {
    }

    private void FillState()
    {
        using IRepositoryReadConnection connection = _repository.ReadConnection(false);

        foreach (IReadOnlyProduct product in connection.GetProducts().ToReadOnly())
        {
            foreach (IReadOnlyProductInstance nestedInstance in product.NestedInstances)
            {
                // TryAdd keeps the first product seen if the same instance id appears under more
                // than one product.
                _productIdByInstanceId.TryAdd(nestedInstance.Id, nestedInstance.Product.Id);
            }
        }
    }

    private void CheckIfProductFieldSet(
        SingleReferenceFieldSetEventArgs singleReferenceFieldSetEventArgs, IOutputInvalidator<RepositoryObjectId> invalidator)
    {
        // A cleared reference (null NewValue) leaves any existing entry in place and invalidates
        // nothing.
        if (singleReferenceFieldSetEventArgs.ToFieldId == ProductInstanceDataFieldIds.Product &&
            singleReferenceFieldSetEventArgs.NewValue is not null)
        {
            ProductInstanceId instanceId = new(singleReferenceFieldSetEventArgs.ToObjectId);
            // The indexer overwrites, so if one batch sets the field twice, the last event wins.
            _productIdByInstanceId[instanceId] =
                new ProductId(singleReferenceFieldSetEventArgs.NewValue);
            invalidator.InvalidateOutput(instanceId.DataObjectId);
        }
    }

    private void SetProductFieldIfNeeded(IReadOnlySet<ProductInstanceId> instanceIds,
        IOutputInvalidator<RepositoryObjectId> invalidator)
    {
        List<ProductInstanceId> instanceIdsWithoutProduct =
            instanceIds.Where(id => !_productIdByInstanceId.ContainsKey(id)).ToList();

        // When every collected id is already mapped, this returns before a repository connection
        // is opened.
        if (instanceIdsWithoutProduct.IsEmpty())
        {
            return;
        }

        using IRepositoryReadConnection connection = _repository.ReadConnection(false);

        foreach (ProductInstanceId instanceId in instanceIdsWithoutProduct)
        {
            // Ids the repository cannot resolve are skipped, so they stay unmapped and BuildData
            // returns None for them.
            if (connection.TryGetProductInstance(instanceId, out IReadOnlyProductInstance? productInstance))
            {
                _productIdByInstanceId[productInstance.Id] = productInstance.Product.Id;
                invalidator.InvalidateOutput(instanceId.DataObjectId);
            }
        }
    }
}
