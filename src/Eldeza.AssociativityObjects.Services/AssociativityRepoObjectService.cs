/*
 * Serves associative moves and connected-object queries for one view, working on the traces graph
 * of the project product that belongs to the view's model. The graph's cache entry is resolved
 * lazily. The constructor attempts it once, and Move retries until a product with a matching model
 * id exists. Move keeps the graph instance it used, and IsPreviousMoveOnSameData compares that
 * instance by reference with the entry's current data. Both public operations read the graph
 * inside a NonPumpingScope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AssociativityObjects.Services;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class AssociativityRepoObjectService : IAssociativityRepoObjectService
{
    private readonly ConnectedComponentsProvider _connectedComponentsProvider = new();

    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentDataCacheWithCreation<TracesGraph> _tracesGraphDataCache;
    private readonly ViewId _viewId;

    /// <summary>
    /// Null until a product for the view's model has been found. Once set, it is never replaced, so
    /// the same cache entry serves the service's whole lifetime.
    /// </summary>
    private IDataCacheEntry<TracesGraph>? _tracesGraphEntry;
    /// <summary>
    /// The graph used by the most recent Move that reached the data; null before then.
    /// </summary>
    private TracesGraph? _graph;

    public AssociativityRepoObjectService(IConcurrentClientRepository clientRepository, IConcurrentDataCacheWithCreation<TracesGraph> tracesGraphDataCache, ViewId viewId)
    {
        ThrowIf.Argument.IsNull(tracesGraphDataCache);
        ThrowIf.Argument.IsNull(clientRepository);

        _clientRepository = clientRepository;
        _tracesGraphDataCache = tracesGraphDataCache;
        _viewId = viewId;

        TryInitializeTraceGraphEntry();
    }

    public AssociativityMoveResult Move(ReadOnlyList<ProductInstanceOrFamilyId> selectionSet, in Position3D positionToMove, in SpaceVector offset)
    {
        ThrowIf.Argument.IsStructNotInitialized(selectionSet.IsValid);

        if (!TryInitializeTraceGraphEntry())
        {
            return AssociativityMoveResult.DataMissing();
        }
        // A true result from TryInitializeTraceGraphEntry means the entry has been set; this guard
        // states that for the nullable analysis.
        ThrowIf.Field.IsNull(_tracesGraphEntry);
        using var __ = NonPumpingScope.Enter();
        // The graph is stored before the null check. A null result therefore also clears the
        // previous graph, and IsPreviousMoveOnSameData then returns false.
        _graph = _tracesGraphEntry.GetData();
        if (_graph == null)
        {
            return AssociativityMoveResult.DataMissing();
        }

        return AssociativeObjectsTransformer.Move(_graph, selectionSet, positionToMove, offset);
    }

    /// <summary>
    /// Unlike Move, this does not try to resolve the cache entry. It throws when the entry was
    /// never resolved or when the entry holds no data.
    /// </summary>
    public List<ProductInstanceOrFamilyId> GetConnectedObjects(ReadOnlyList<ProductInstanceOrFamilyId> selectionSet)
    {
        ThrowIf.Argument.IsStructNotInitialized(selectionSet.IsValid);
        using var _ = NonPumpingScope.Enter();
        var tracesGraph = _tracesGraphEntry?.GetData();
        ThrowIf.Variable.IsNull(tracesGraph);
        return _connectedComponentsProvider.GetConnectedObjects(tracesGraph, selectionSet);
    }

    /// <summary>
    /// Reference equality is used here: a rebuilt graph counts as different data even if its
    /// content is equal.
    /// </summary>
    public bool IsPreviousMoveOnSameData()
    {
        return _tracesGraphEntry != null && _graph != null && ReferenceEquals(_graph, _tracesGraphEntry.GetData());
    }

    private bool TryInitializeTraceGraphEntry()
    {
        if (_tracesGraphEntry != null)
        {
            return true;
        }

        var instanceId = TryGetInstanceIdOfProduct();
        if (instanceId == null)
        {
            return false;
        }

        _tracesGraphEntry = _tracesGraphDataCache.GetOrAddDataCacheEntry(instanceId.Value);
        return true;
    }

    /// <summary>
    /// Picks the first product whose model id equals the view's model id; returns null when there
    /// are no products or none match.
    /// </summary>
    private InstanceId? TryGetInstanceIdOfProduct()
    {
        return _clientRepository.GetProductsData().Products.ToReadOnly().FirstOrDefault(m => m.Id.DataObjectId.ModelId == _viewId.DataObjectId.ModelId)?.Id;
    }
}
