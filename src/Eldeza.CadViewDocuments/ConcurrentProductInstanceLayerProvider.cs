/*
 * Supplies per-instance layer overrides from two concurrent data caches and raises
 * InstancesChanged when either cache reports changes. User-defined layer names come from the
 * user-defined layers cache for the given instance and view. The base class's graphic symbol check
 * reads the blanket objects cache. The event broker delivers cache changes in packs, and each pack
 * becomes one set of top-level instance ids.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using System.Threading.Tasks;

namespace Eldeza.CadViewDocuments;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentProductInstanceLayerProvider : ConcurrentProductInstanceLayerProviderBase, 
    IConcurrentInstanceUpdateNotifier,
    IConcurrentEventSubscriber<IDataCacheEntry<BlanketObjectsOfInstanceData>, AnyLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<ProductInstanceUserDefinedLayersData>, AnyLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentDataCache<ProductInstanceUserDefinedLayersData> _userDefinedLayersDataCache;
    private readonly IConcurrentDataCache<BlanketObjectsOfInstanceData> _blanketObjectsOfInstanceDataCache;

    public ConcurrentProductInstanceLayerProvider(
        IConcurrentDataCache<ProductInstanceUserDefinedLayersData> userDefinedLayersDataCache,
        IConcurrentDataCache<BlanketObjectsOfInstanceData> blanketObjectsOfInstanceDataCache, 
        IConcurrentLayerNameProvider layerNameProvider) : base(layerNameProvider)
    {
        Guard.ThrowIf.Argument.IsNull(layerNameProvider);
        Guard.ThrowIf.Argument.IsNull(userDefinedLayersDataCache);
        Guard.ThrowIf.Argument.IsNull(blanketObjectsOfInstanceDataCache);

        _userDefinedLayersDataCache = userDefinedLayersDataCache;
        _blanketObjectsOfInstanceDataCache = blanketObjectsOfInstanceDataCache;
    }

    /// <summary>
    /// False when the instance has no cached entry or its entry has no layer for this view; only
    /// cached data is consulted.
    /// </summary>
    public override bool TryGetUserDefinedLayerName(ProductInstanceId productInstanceId, ViewId viewId, [MaybeNullWhen(false)] out string layerName)
    {
        if (_userDefinedLayersDataCache.TryGetCachedData(productInstanceId.AsUntyped(), out var data) 
            && data.TryGetLayer(viewId, out layerName))
            return true;

        // Also needed when the cache lookup fails first, since layerName would otherwise be
        // unassigned.
        layerName = null;
        return false;
    }

    protected override bool HasGraphicSymbol(ProductInstanceId productInstanceId, ViewId viewId)
    {
        // True only when cached blanket data exists and contains a blanket object on this view.
        return _blanketObjectsOfInstanceDataCache.TryGetCachedData(productInstanceId.AsUntyped(), out var data) 
               && data.HasBlanketObjectOnView(viewId);
    }

    public event EventHandler<ConstantSet<InstanceId>>? InstancesChanged;

    /// <summary>
    /// Handles packs from both subscribed caches. Nested instance ids are mapped to their top
    /// instance and collapse into the set, so two messages for children of the same top instance
    /// yield one id. An empty pack raises the event with an empty set.
    /// </summary>
    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        InstancesChanged?.Invoke(this, pack
            .Select(message => message.EventArgs.InstanceId.GetTopInstanceId())
            .ToConstantSet());

        return Task.CompletedTask;
    }
}
