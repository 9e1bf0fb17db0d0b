/*
 * Maps each family's data object id to the id of the view that contains it. The constructor
 * preloads this from every product's views. Events on product views then keep the map current. An
 * added item maps the family to a view; a removed item marks it null, and the family id is
 * invalidated. BuildData answers lookups from the map alone.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Views;
using Eldeza.Utils;
using Eldeza.Functional;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentViewOfFamilyProvider : IConcurrentViewOfFamilyProvider
{
    private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;

    /// <summary>
    /// Writes from event handling take the write lock; reads in BuildData take the read lock.
    /// </summary>
    private readonly System.Threading.ReaderWriterLockSlim _syncRoot = new();

    /// <summary>
    /// Key is the family data object id, value is the view data object id. A null value marks a
    /// removed family whose key is kept.
    /// </summary>
    private readonly Dictionary<RepositoryObjectId, RepositoryObjectId> _repositoryObjectIds = new();

    public ConcurrentViewOfFamilyProvider(IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(repoDependency);

        _repoDependency = repoDependency;

        using var connection = repository.ReadConnection(true);
        foreach (var product in connection.GetProducts())
        {
            // предзагружаем объекты
            foreach (var projectView in product.ModelViewsRead)
            foreach (var familyAccessor in projectView.Families)
            {
                // TryAdd keeps the first view seen if a family appears under more than one view.
                _repositoryObjectIds.TryAdd(familyAccessor.Id.DataObjectId, projectView.Id.DataObjectId);
            }
        }
    }

    public void InvalidateInput(IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator, IOutputInvalidator<RepositoryObjectId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        // Nothing is read from the repository dependency when it reports no changes.
        if (changedInputsProvider.ChangedInputsIsEmpty(_repoDependency))
            return;

        // The latest events are requested under the single None key.
        var events = evaluator.GetData(_repoDependency, Functional.None.Value);
        foreach (var repoEvent in events)
        {
            // Events whose target is not a product view are skipped.
            if (!repoEvent.TargetType.IsAssignableTo(typeof(IProductView)))
                continue;

            switch (repoEvent.EventArgs)
            {
                // An add always overwrites the mapping and always invalidates the family id.
                case ReferenceCollectionFieldItemAddedEventArgs instanceCreatedEventArgs:
                    AddFamilyIdToViewIdMapping(instanceCreatedEventArgs);
                    invalidator.InvalidateOutput(instanceCreatedEventArgs.ReferencedObjectId.DataObjectId);
                    break;

                // A removal invalidates only if the family was already in the map.
                case ReferenceCollectionFieldItemRemovedEventArgs instanceRemovedEventArgs:
                    if (TryRemoveFamilyIdToViewIdMapping(instanceRemovedEventArgs))
                        invalidator.InvalidateOutput(instanceRemovedEventArgs.ReferencedObjectId.DataObjectId);

                    break;
            }
        }
    }

    /// <summary>
    /// The current result and evaluator are ignored; the answer depends only on the map.
    /// </summary>
    [SuppressMessage("CodeQuality", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
    public Optional<RepositoryObjectId> BuildData(RepositoryObjectId input, Optional<Optional<RepositoryObjectId>> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        using (_syncRoot.UsingReadLock()) // use read locker because we replace db values on UPDATE
        {
            // A known family with a null value and a family that is not in the map both yield
            // None, so callers cannot tell removed families from unknown ones.
            if (_repositoryObjectIds.TryGetValue(input, out var outputId))
            {
                if (outputId is not null)
                    return new Optional<RepositoryObjectId>(outputId);

                return Optional<RepositoryObjectId>.None;
            }
        }

        return Optional<RepositoryObjectId>.None;
    }

    /// <summary>
    /// No prefetch work is requested for any input.
    /// </summary>
    public void AskForPrefetch(RepositoryObjectId input, IPrefetcher evaluator)
    {
        // stub
    }

    private void AddFamilyIdToViewIdMapping(ReferenceCollectionFieldItemAddedEventArgs instanceCreatedEventArgs)
    {
        using (_syncRoot.UsingWriteLock())
        {
            _repositoryObjectIds[instanceCreatedEventArgs.ReferencedObjectId.DataObjectId] =
                instanceCreatedEventArgs.ToObjectId.DataObjectId;
        }
    }

    /// <summary>
    /// Sets the value to null instead of deleting the key and returns true. It returns false for a
    /// family that is not in the map, so no invalidation follows.
    /// </summary>
    private bool TryRemoveFamilyIdToViewIdMapping(
        ReferenceCollectionFieldItemRemovedEventArgs instanceRemovedEventArgs)
    {
        using (_syncRoot.UsingWriteLock())
        {
            if (_repositoryObjectIds.TryGetValue(instanceRemovedEventArgs.ReferencedObjectId.DataObjectId, out _))
            {
                _repositoryObjectIds[instanceRemovedEventArgs.ReferencedObjectId.DataObjectId] = null;
                return true;
            }
        }

        return false;
    }
}
