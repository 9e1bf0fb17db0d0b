namespace Eldeza.CadViewDocuments;

using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using EventBroker;
using EventBroker.Strategies;
using ModelsRepository.DataCache;
using ModelsRepository.DataCache.ViewReferences;
using ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Synchronization;

// Keeps the in-memory databases of source views open for every view that is
// reachable through clip references from host documents opened in CAD.
//
// The binder reacts to two signals:
//
// - a change of the clip reference structure cache entry;
// - a view document added to the document container.
//
// On either signal the pass runs on the CAD context: HoldViewOpen for
// source ids that just became reachable, ReleaseView for ids that just
// stopped being reachable, and finally DropUnheldViews.
[InstancePerMatchingLifetimeScopeAttribute(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewClipReferenceSourceViewBinder :
    IConcurrentClipReferenceSourceViewsSynchronizer,
    IConcurrentEventSubscriber<IDataCacheEntry<IViewClipReferenceStructureData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber,
    IConcurrentEventSubscriber<IConcurrentReadOnlyDwgViewDocumentContainer, ViewDocumentAddedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    // Tracks which source ids this binder currently holds.
    // Used to compute the diff against the last pushed set.
    readonly HashSet<ViewId> _lastPushedHeld = new();
    readonly IConcurrentInMemoryViewDatabaseHolder _databaseHolder;
    readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    readonly IConcurrentDataCache<IViewClipReferenceStructureData> _structureCache;
    readonly CadPlatform.IConcurrentCadContextExecutor _contextExecutor;


    public ConcurrentViewClipReferenceSourceViewBinder(
        IConcurrentInMemoryViewDatabaseHolder databaseHolder,
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentDataCache<IViewClipReferenceStructureData> structureCache,
        CadPlatform.IConcurrentCadContextExecutor contextExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(databaseHolder);
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(structureCache);
        Guard.ThrowIf.Argument.IsNull(contextExecutor);

        _databaseHolder = databaseHolder;
        _documentContainer = documentContainer;
        _structureCache = structureCache;
        _contextExecutor = contextExecutor;

        // Initial pass — hosts may already be open at scope-build time.
        _contextExecutor.Send(SynchronizeWithOpenDocuments);
    }


    public void SynchronizeWithOpenDocuments(CadPlatform.CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

        // Reachability is computed before any hold or release, so the diff is taken against one
        // consistent snapshot of the open hosts and the clip structure.
        ConstantSet<ViewId> reachable = CollectSourceViewsOfOpenHosts(cadEnvironment);
        try
        {
            PushDivergedActions(reachable);
        }
        finally
        {
            // Runs even when a hold or release threw, so views released earlier in the pass are
            // still dropped before the AggregateException propagates.
            _databaseHolder.DropUnheldViews();
        }
    }

    // Takes the container's hosts whose drawing is opened in the doc
    // manager and returns the source views reachable from them through
    // their clips.
    ConstantSet<ViewId> CollectSourceViewsOfOpenHosts(CadPlatform.CadEnvironment cadEnvironment)
    {
        HashSet<ViewId> seeds = new();
        foreach (ViewId hostId in _documentContainer.GetDocumentIds())
        {
            // A host counts as a seed only if its document is in the container and its drawing is
            // currently opened in the doc manager; an empty seed set yields an empty reachable
            // set, which releases everything held.
            if (_documentContainer.TryGetDocument(hostId, out DwgViewDocumentReference documentReference) &&
                cadEnvironment.DocManager.TryFindOpenedDocument(documentReference.DwgDatabaseId, out Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie _))
            {
                seeds.Add(hostId);
            }
        }

        return ClipReferenceTraversal.CollectSourceViewsReachableFrom(seeds, _structureCache);
    }


    // Cache change reaction — re-run the pass on the CAD context.
    Task IConcurrentEventSubscriber<IDataCacheEntry<IViewClipReferenceStructureData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        // Event handlers may be called on any thread, so the pass is marshalled onto the CAD
        // context; the returned task is already completed.
        _contextExecutor.Send(SynchronizeWithOpenDocuments);
        return Task.CompletedTask;
    }


    // Document added to the container — same pass.
    Task IConcurrentEventSubscriber<IConcurrentReadOnlyDwgViewDocumentContainer, ViewDocumentAddedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<ViewDocumentAddedEventArgs> pack)
    {
        _contextExecutor.Send(SynchronizeWithOpenDocuments);
        return Task.CompletedTask;
    }


    // Apply hold/release deltas between "what we last pushed" and
    // "what the current structure + container say we should hold".
    // A throw on one view shouldn't strand the rest of the diff — wrap
    // each operation and rethrow the collection at the end.
    void PushDivergedActions(ConstantSet<ViewId> sourceViewIdsToHold)
    {
        List<Exception>? exceptions = null;
        // The action list is built in full before any change, so _lastPushedHeld can be modified
        // inside the loop without breaking enumeration.
        foreach ((ViewId sourceViewId, bool shouldHold) in ComputeDivergedActions(sourceViewIdsToHold))
        {
            try
            {
                if (shouldHold)
                {
                    _databaseHolder.HoldViewOpen(sourceViewId);
                    // Recorded only after HoldViewOpen returns, so the tracked set never claims a
                    // hold that failed.
                    _lastPushedHeld.Add(sourceViewId);
                }
                else
                {
                    // The id leaves the tracked set before ReleaseView, so a throwing release is
                    // not retried on the next pass; a throwing HoldViewOpen leaves the id
                    // untracked, so the hold is retried next time.
                    _lastPushedHeld.Remove(sourceViewId);
                    _databaseHolder.ReleaseView(sourceViewId);
                }
            }
            catch (Exception ex)
            {
                (exceptions ??= new List<Exception>()).Add(ex);
            }
        }

        if (exceptions != null)
            throw new AggregateException(exceptions);
    }


    // Compute (id, shouldHold) tuples for ids that DIVERGED from the
    // last-pushed set. Held-and-still-needed and released-and-still-not-needed
    // drop out — only state changes are applied.
    List<(ViewId Id, bool ShouldHold)> ComputeDivergedActions(ConstantSet<ViewId> sourceViewIdsToHold)
    {
        // Example: last pushed {A, B}, now reachable {B, C} gives (C, hold) and (A, release); B
        // produces nothing. Holds are listed before releases.
        List<(ViewId, bool)> actions = new();

        foreach (ViewId sourceViewId in sourceViewIdsToHold)
        {
            if (!_lastPushedHeld.Contains(sourceViewId))
                actions.Add((sourceViewId, true));
        }

        foreach (ViewId previouslyHeld in _lastPushedHeld)
        {
            if (!sourceViewIdsToHold.Contains(previouslyHeld))
                actions.Add((previouslyHeld, false));
        }

        return actions;
    }
}
