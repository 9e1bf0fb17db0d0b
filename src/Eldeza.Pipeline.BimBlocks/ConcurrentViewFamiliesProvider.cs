/*
 * Tracks which families each product view contains, keyed by the view's data object id, through a
 * families base restricted to IProductView. The constructor seeds this data from every view of
 * every product. Later, repository events that add or remove items in a product's Views field
 * update the data. The referenced object id is invalidated only when that update reports a change.
 */
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentViewFamiliesProvider : ConcurrentFamiliesProviderBase<RepositoryObjectId>,
    IConcurrentViewFamiliesProvider
{
    private readonly IDependency<IConcurrentRepoLastEventsProvider> _repoDependency;
    private readonly IConcurrentRepository _repository;

    public ConcurrentViewFamiliesProvider(IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IDependency<IConcurrentFamilyIdProvider> familyIdDependency, IConcurrentRepository repository)
        : base(repoDependency, familyIdDependency, typeof(IProductView))
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(familyIdDependency);
        Guard.ThrowIf.Argument.IsNull(repoDependency);

        _repoDependency = repoDependency;
        _repository = repository;

        // Seeding happens once, at construction, through a short-lived read connection.
        using var connection = repository.ReadConnection();
        foreach (var product in connection.GetProducts())
        {
            foreach (var productModelView in product.ModelViewsRead)
            {
                var viewId = productModelView.Id.DataObjectId;

                foreach (var familyAccessor in productModelView.Families)
                    AddFamily(viewId, familyAccessor.FamilyDescription.FacadeId, familyAccessor.Id);
            }
        }
    }

    protected override void InvalidateOutputInternal(IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator, IOutputInvalidator<RepositoryObjectId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        // Each changed input's events are materialized to a read-only list before they are
        // scanned.
        foreach (var input in changedInputsProvider.GetChangedInputs(_repoDependency))
        {
            var events = evaluator.GetData(_repoDependency, input).ToReadOnly();
            foreach (var repoEvent in events)
            {
                // Only collection add and remove events are considered; every other event type is
                // ignored. An event invalidates output only when TryUpdateViewsCollection returns
                // true.
                if (repoEvent.EventArgs is ReferenceCollectionFieldItemAddedEventArgs collectionEvent &&
                    TryUpdateViewsCollection(collectionEvent))
                {
                    invalidator.InvalidateOutput(collectionEvent.ReferencedObjectId.DataObjectId);
                }
                else if (repoEvent.EventArgs is ReferenceCollectionFieldItemRemovedEventArgs collectionEvent2 &&
                         TryUpdateViewsCollection(collectionEvent2))
                {
                    invalidator.InvalidateOutput(collectionEvent2.ReferencedObjectId.DataObjectId);
                }
            }
        }
    }

    /// <summary>
    /// Returns false for events on any field other than the product Views field. For an add, it
    /// returns false if the view cannot be found or data already exists for it, so a repeated add
    /// does not register families twice. For a remove, it returns the result of TryRemoveDataFor.
    /// </summary>
    private bool TryUpdateViewsCollection(ReferenceCollectionFieldItemChangedEventArgs collectionEvent)
    {
        if (collectionEvent.ToFieldId != ProductDataFieldIds.Views)
            return false;

        // The referenced object id is used both to look up the view on add and as the key whose
        // data is dropped on remove.
        var productId = collectionEvent.ReferencedObjectId.DataObjectId;
        switch (collectionEvent)
        {
            case ReferenceCollectionFieldItemAddedEventArgs instanceCreatedEventArgs:
                using (var connection = _repository.ReadConnection())
                {
                    if (!connection.TryGetProductView(new ViewId(productId), out var productView))
                        return false;

                    var viewId = productView.Id.DataObjectId;
                    if (HasDataFor(viewId))
                        return false;

                    foreach (var familyAccessor in productView.Families)
                        AddFamily(viewId, familyAccessor.FamilyDescription.FacadeId, familyAccessor.Id);

                    return true;
                }

            case ReferenceCollectionFieldItemRemovedEventArgs instanceRemovedEventArgs:
                return TryRemoveDataFor(productId);

            default: return false;
        }
    }

    /// <summary>
    /// Keys are taken from the data object part of an instance id.
    /// </summary>
    protected override RepositoryObjectId ToId(InstanceId id)
    {
        return id.DataObjectId;
    }
}
