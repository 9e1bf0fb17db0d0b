/*
 * Holds the model ids of all products in the repository, collected at construction through one
 * read connection. Repository events then keep the set current: product creations add an id, and
 * model removals take one away. InvalidateInput invalidates the single output only when an event
 * actually changed the set. BuildData hands out a copy taken under the read lock, while each
 * change takes the write lock. The lock is disposed along with the provider.
 */
using System.Threading;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Scaffolding;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentProductsInRepositoryProvider : Disposable,
    IConcurrentProductsInRepositoryProvider
{
    private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;

    /// <summary>
    /// After construction this set is read and written only while _lock is held.
    /// </summary>
    private readonly HashSet<ModelId> _productsInRepository;

    private readonly ReaderWriterLockSlim _lock = new();

    public ConcurrentProductsInRepositoryProvider(
        IDependency<IConcurrentRepoLastEventsProvider> repoDependency, IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(repoDependency);

        _repoDependency = repoDependency;

        _productsInRepository = AggregateProducts(repository);
    }

    public void InvalidateInput(IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator,
        IOutputInvalidator<None> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        // Single throws unless exactly one changed input is reported for the repository
        // dependency.
        None input = changedInputsProvider.GetChangedInputs(_repoDependency).Single();

        IReadOnlyList<RepositoryEvent> newEvents = evaluator.GetData(_repoDependency, input);

        // Re-adding a product already present, or removing a model not in the set, makes
        // TryUpdateProducts return false, so no invalidation follows.
        if (TryUpdateProducts(newEvents.ToReadOnly()))
        {
            invalidator.InvalidateOutput(input);
        }
    }

    public IReadOnlyCollection<ModelId> BuildData(None input, Optional<IReadOnlyCollection<ModelId>> currentResult,
        IDependenciesEvaluator evaluator)
    {
        using (_lock.UsingReadLock())
        {
            // The copy gives callers a snapshot that later updates cannot change under them.
            return _productsInRepository.ToList();
        }
    }

    public void AskForPrefetch(None input, IPrefetcher evaluator)
    {
    }

    /// <summary>
    /// The write lock is taken per event, not for the whole batch, so readers may see a partly
    /// applied batch.
    /// </summary>
    private bool TryUpdateProducts(ReadOnlyList<RepositoryEvent> newEvents)
    {
        bool result = false;
        foreach (RepositoryEvent repositoryEvent in newEvents)
        {
            switch (repositoryEvent.EventArgs)
            {
                case InstanceCreatedEventArgs instanceCreatedEventArgs:
                    // Creation events for other types are ignored.
                    if (repositoryEvent.TargetType.IsAssignableTo(typeof(IProduct)))
                    {
                        using (_lock.UsingWriteLock())
                        {
                            if (_productsInRepository.Add(instanceCreatedEventArgs.NewInstanceId.ModelId))
                            {
                                result = true;
                            }
                        }
                    }

                    break;
                // Removal is not filtered by type; a model that is not a product is simply absent
                // from the set, so Remove returns false.
                case ModelRemovedEventArgs modelRemovedEventArgs:
                    using (_lock.UsingWriteLock())
                    {
                        if (_productsInRepository.Remove(modelRemovedEventArgs.ModelId))
                        {
                            result = true;
                        }
                    }

                    break;
            }
        }

        return result;
    }

    private static HashSet<ModelId> AggregateProducts(IConcurrentRepository repository)
    {
        using (IRepositoryReadConnection connection = repository.ReadConnection(true))
        {
            ReadOnlyList<IReadOnlyProduct> products = connection.GetProducts().ToReadOnly();

            // Capacity is preset to the product count; duplicate ids collapse into one entry.
            HashSet<ModelId> result = new(products.Count);
            foreach (IReadOnlyProduct product in products)
            {
                result.Add(product.ProductId);
            }

            return result;
        }
    }

    protected override void FreeManagedResources()
    {
        base.FreeManagedResources();
        // The lock is disposed after the base cleanup, and BuildData or updates must not run after
        // this.
        _lock.Dispose();
    }
}
