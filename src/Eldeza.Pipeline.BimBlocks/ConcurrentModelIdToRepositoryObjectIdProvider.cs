/*
 * Keeps an in-memory map from product model id to repository object id, read and written under a
 * reader/writer lock. The constructor fills the map once from all products in the repository.
 * InvalidateInput then adds or overwrites entries for products whose creation is reported by
 * repository events. BuildData only reads the map and does not query the repository.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Scaffolding;

namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ConcurrentModelIdToRepositoryObjectIdProvider :
        Disposable,
        IConcurrentModelIdToRepositoryObjectIdProvider
    {
        readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;
        /// <summary>
        /// Guards _repositoryObjectIds: event updates take the write lock and BuildData takes the
        /// read lock; it is disposed together with this object.
        /// </summary>
        readonly ReaderWriterLockSlim _lock = new();

        readonly Dictionary<ModelId, RepositoryObjectId> _repositoryObjectIds;

        public ConcurrentModelIdToRepositoryObjectIdProvider(
            IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
            IConcurrentRepository repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(repoDependency);
            _repoDependency = repoDependency;
            _repositoryObjectIds = AggregateRepositoryObjectIdOfModels(repository);
        }

        private static Dictionary<ModelId, RepositoryObjectId> AggregateRepositoryObjectIdOfModels(
            IConcurrentRepository repository)
        {
            // The connection is disposed when the method returns, after the products have been
            // copied into a read-only list.
            using var readConnection = repository.ReadConnection(true);
            var allInstances = readConnection
                .GetProducts()
                .ToReadOnly();
            // The dictionary is sized to the product count, and TryAdd keeps the first id when two
            // products share a ProductId.
            var result = new Dictionary<ModelId, RepositoryObjectId>(allInstances.Count);
            foreach (var instance in allInstances)
            {
                result.TryAdd(instance.ProductId, instance.Id.RepositoryObjectId);
            }

            return result;
        }

        public void InvalidateInput(IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<ModelId> invalidator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
            // Returns early when no repository changes are pending, which skips both the event
            // fetch and the write lock.
            if (changedInputsProvider.ChangedInputsIsEmpty(_repoDependency)) return;
            // Events are fetched before the write lock is taken, so readers are blocked only while
            // the map is being updated.
            var repoEvents = evaluator.GetData(_repoDependency, None.Value);
            using var _ = _lock.UsingWriteLock();
            foreach (var repositoryEvent in repoEvents.ToReadOnly())
            {
                // Only creation events whose target type is assignable to IProduct add entries,
                // and a later event for the same model overwrites the earlier id.
                if (repositoryEvent.EventArgs as InstanceCreatedEventArgs is
                    { } instanceCreatedEvent
                    && repositoryEvent.TargetType.IsAssignableTo(typeof(IProduct)))
                {
                    _repositoryObjectIds[instanceCreatedEvent.NewInstanceId.ModelId] =
                        instanceCreatedEvent.NewInstanceId;
                }
            }
        }


        public RepositoryObjectId BuildData(
            ModelId input,
            Optional<RepositoryObjectId> currentResult,
            IDependenciesEvaluator evaluator)
        {
            using var _ = _lock.UsingReadLock();
            // Throws KeyNotFoundException for a model with no entry, meaning one that was neither
            // loaded at construction nor seen in a creation event.
            return _repositoryObjectIds[input];
        }

        /// <summary>
        /// There is nothing to prefetch, because the result comes from the local map.
        /// </summary>
        public void AskForPrefetch(ModelId input, IPrefetcher evaluator)
        {
        }

        protected override void FreeManagedResources()
        {
            // The base cleanup runs first, then the lock is released.
            base.FreeManagedResources();
            _lock.Dispose();
        }
    }
}
