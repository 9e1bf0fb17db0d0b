/*
 * Keeps a custom value setter installed on the position binding kind field of every leader family
 * it is notified about, so that field's edits go through a
 * LeaderPositionBindingKindPropertyInstanceValueSetter that carries a read-only flag and the
 * leader transformer. Three triggers reach the same private helper: the description router
 * callback for leader families in products with a DWG view template presence description, and
 * change packs from two data caches (drawing data by DWG view template, and by leader template).
 * The router path and the leader-template path work out the flag from the product, while the
 * DWG-view-template path always passes false.
 */
using System;
using Eldeza.DescriptionRouters;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamilyPropertyCalculation;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentWriters;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.LeadersTransformation;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.Geometry;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.Services;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Bim.Descriptions;
using Eldeza.CommonValueObjects;
using Prisarix.Common.Guard;
using Prisarix.Common.BIM.ValueObjects;
using Eldeza.Bim.Descriptions.DescriptionHelpers;

namespace Eldeza.Bim.Reactors;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentLeaderFamilyCustomPropertySetterReactor :
    IConcurrentRepositoryDescriptionRouterSubscriber,
    IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>, TopLevelDataCacheChangedEventArgs,
        IPublicationOnPause200MsInEventStormingStrategy,
        IAnyThreadExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>, TopLevelDataCacheChangedEventArgs,
        IPublicationOnPause200MsInEventStormingStrategy,
        IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// All dependencies are checked for null before any is used, so a missing one fails at
    /// construction rather than inside an event callback.
    /// </summary>
    public ConcurrentLeaderFamilyCustomPropertySetterReactor(
        IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider,
        IConcurrentLeaderTransformer leaderTransformer,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
        IConcurrentDataCache<DrawingDataByLeaderTemplate> drawingDataByLeaderTemplateCache,
        IConcurrentDataCache<DrawingDataByDwgViewTemplate> drawingDataByDwgViewTemplateCache,
        IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(drawingDataByDwgViewTemplateCache, nameof(drawingDataByDwgViewTemplateCache));
        Guard.ThrowIf.Argument.IsNull(drawingDataByLeaderTemplateCache, nameof(drawingDataByLeaderTemplateCache));
        Guard.ThrowIf.Argument.IsNull(leaderTransformer, nameof(leaderTransformer));
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider, nameof(valueSetterProvider));

        // The field id is resolved once here from the predefined leader facade and reused for
        // every leader, so each setter targets the same field on different family instances.
        _positionBindingKindFieldId = fieldIdProvider
            .FromPredefinedFacade<ILeaderBase, LeaderPositionBindingKind>(facade => facade.PositionBindingKind);
        _valueSetterProvider = valueSetterProvider;
        _leaderTransformer = leaderTransformer;
        _drawingDataByLeaderTemplateCache = drawingDataByLeaderTemplateCache;
        _drawingDataByDwgViewTemplateCache = drawingDataByDwgViewTemplateCache;
        _repository = repository;
    }

    /// <summary>
    /// Registers one callback that runs for each leader family in any view of a product that
    /// carries a DWG view template presence description.
    /// </summary>
    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));

        router.ForProducts<IProductWithDwgViewTemplatePresenceDescription>()
            .ForViews<IAnyViewDescription>()
            .ForFamilies<ILeaderBase>()
            .Do((id, data) =>
            {
                // The nested tuple reaches the product's description; a non-null
                // DwgViewTemplatePresence forces the leader's binding kind to be read-only.
                var isReadOnlyForced = data.Item1.Item1.Item2.DwgViewTemplatePresence is not null;
                SetPositionBindingKindPropertyInstanceValueSetter(id, isReadOnlyForced);
            });
    }

    /// <summary>
    /// Handles a batch of DWG view template cache changes; the work is synchronous and a completed
    /// task is returned.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>, TopLevelDataCacheChangedEventArgs,
        IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        foreach (var item in pack)
        {
            // Items whose instance no longer has cached data are skipped without error.
            if (_drawingDataByDwgViewTemplateCache.TryGetCachedData(item.EventArgs.InstanceId,
                    out var cachedData))
            {
                // Every leader cache entry under the changed drawing data gets a fresh setter
                // built from its id.
                foreach (var leader in cachedData.Leaders.AllDataCacheEntries)
                {
                    var leaderFamilyId = new FamilyId(leader.Id);
                    // This path always clears the forced read-only state, unlike the router and
                    // leader-template paths, which derive it from the product.
                    SetPositionBindingKindPropertyInstanceValueSetter(leaderFamilyId, false);
                }
            }
        }

        return Task.CompletedTask;
    }


    /// <summary>
    /// Handles a batch of leader template cache changes, deriving the read-only flag per product.
    /// </summary>
    Task IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>, TopLevelDataCacheChangedEventArgs,
        IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
        // One read connection is opened for the whole pack and disposed when the method returns,
        // so all product lookups in the batch share it.
        using var connection = _repository.ReadConnection(true);

        foreach (var item in pack)
        {
            var hostInstanceId = item.EventArgs.InstanceId;

            if (_drawingDataByLeaderTemplateCache.TryGetCachedData(hostInstanceId, out var cachedData))
            {
                // If the product for the host's model id cannot be found, that item is skipped and
                // its leaders keep whatever setter they already had.
                if (!connection.TryGetProduct(hostInstanceId.DataObjectId.ModelId, out var product))
                {
                    continue;
                }

                // A product with at least one predefined DWG view template family forces read-only
                // for all its leaders in this item.
                var isReadOnlyForced = product.ContainsPredefinedFamilies<IDwgViewTemplate>();

                foreach (var leader in cachedData.Leaders)
                {
                    var leaderFamilyId = new FamilyId(leader.Id);
                    SetPositionBindingKindPropertyInstanceValueSetter(leaderFamilyId, isReadOnlyForced);
                }
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Builds the full instance field id from the leader family id and the cached field id, then
    /// registers a new setter for it.
    /// </summary>
    private void SetPositionBindingKindPropertyInstanceValueSetter(
        FamilyId leaderFamilyId, bool isReadOnlyForced)
    {
        var fieldFullId =
            new InstanceFieldId(leaderFamilyId, _positionBindingKindFieldId);

        _valueSetterProvider.SetCustomValueSetter(fieldFullId,
            new LeaderPositionBindingKindPropertyInstanceValueSetter(leaderFamilyId, isReadOnlyForced,
                _leaderTransformer));
    }
}
