/*
 * Tracks which families are attached to each product instance, keyed by ProductInstanceId, on top
 * of ConcurrentFamiliesProviderBase, with IProductInstance passed to the base as the object type.
 * The overrides turn a raw InstanceId into the typed key and copy every family add or remove into
 * a ProductInstanceFamiliesChangesJournal. That journal is cleared whenever an invalidation
 * starts.
 */
using Eldeza.Bim;
using Eldeza.Functional;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Eldeza.Pipeline.BasicBlocks;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Guard;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider : ConcurrentFamiliesProviderBase<ProductInstanceId>, IConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider
{
    /// <summary>
    /// Journal supplied by the caller and written here; this class clears it and records into it,
    /// but never reads from it.
    /// </summary>
    private readonly ProductInstanceFamiliesChangesJournal _familiesChangesJournal;

    public ConcurrentAllAttachedFamiliesIdsOfProductInstanceProvider(
        IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IDependency<IConcurrentFamilyIdProvider> familyIdDependency,
        ProductInstanceFamiliesChangesJournal familiesChangesJournal)
        : base(repoDependency, familyIdDependency, typeof(IProductInstance))
    {
        Guard.ThrowIf.Argument.IsNull(familiesChangesJournal, nameof(familiesChangesJournal));
        Guard.ThrowIf.Argument.IsNull(familyIdDependency, nameof(familyIdDependency));
        Guard.ThrowIf.Argument.IsNull(repoDependency, nameof(repoDependency));

        _familiesChangesJournal = familiesChangesJournal;
    }

    protected override ProductInstanceId ToId(InstanceId id)
    {
        // Wraps the raw id, so each product instance gets its own key.
        return new ProductInstanceId(id);
    }

    protected override void OnInvalidationStarted()
    {
        // Clearing here means the journal holds only the changes recorded since the latest
        // invalidation started.
        _familiesChangesJournal.ClearAttachedFamiliesChanges();
    }

    protected override void OnFamilyAddedOrRemoved(ProductInstanceId id, FamilyFacadeId facadeId)
    {
        Guard.ThrowIf.Argument.IsNull(facadeId, nameof(facadeId));

        // Records the instance and the facade of the family that was attached or detached.
        _familiesChangesJournal.RecordAttachedFamilyChange(id, facadeId);
    }
}
