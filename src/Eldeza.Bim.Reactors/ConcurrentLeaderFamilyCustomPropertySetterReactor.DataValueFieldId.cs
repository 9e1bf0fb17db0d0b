/*
 * Registers, for each leader family, a custom value setter for the leader's position binding kind
 * field, with a flag passed through as isReadOnlyForced. Three paths reach the same private
 * helper. The router subscription derives the flag from whether the product's DWG view template
 * presence is non-null. A DWG view template cache change passes false for every leader it holds. A
 * leader template cache change passes whether the product contains predefined IDwgViewTemplate
 * families. The field id is resolved once in the constructor and reused as part of every setter
 * key.
 */
namespace Eldeza.Bim.Reactors;

using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Eldeza.Bim.Descriptions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentLeaderFamilyCustomPropertySetterReactor : IConcurrentRepositoryDescriptionRouterSubscriber,
                                                                          IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
                                                                          IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _valueSetterProvider;
    /// <summary>
    /// Declared nullable, but the constructor rejects null, so it is non-null once the object
    /// exists and is handed to every setter.
    /// </summary>
    private readonly IConcurrentLeaderTransformer? _leaderTransformer;
    private readonly IConcurrentDataCache<DrawingDataByLeaderTemplate> _drawingDataByLeaderTemplateCache;
    private readonly IConcurrentDataCache<DrawingDataByDwgViewTemplate> _drawingDataByDwgViewTemplateCache;
    private readonly IConcurrentRepository _repository;
    private readonly DataValueFieldId _positionBindingKindFieldId;
    public ConcurrentLeaderFamilyCustomPropertySetterReactor(IConcurrentCustomPropertyInstanceValueSetterProvider valueSetterProvider, IConcurrentLeaderTransformer? leaderTransformer,
                                                             IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider, IConcurrentDataCache<DrawingDataByLeaderTemplate> drawingDataByLeaderTemplateCache,
                                                             IConcurrentDataCache<DrawingDataByDwgViewTemplate> drawingDataByDwgViewTemplateCache, IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(drawingDataByDwgViewTemplateCache);
        Guard.ThrowIf.Argument.IsNull(drawingDataByLeaderTemplateCache);
        Guard.ThrowIf.Argument.IsNull(leaderTransformer);
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
        Guard.ThrowIf.Argument.IsNull(valueSetterProvider);

        // Resolves the field id from the facade property expression once; every InstanceFieldId
        // built later pairs a leader's FamilyId with this same value.
        _positionBindingKindFieldId = fieldIdProvider.FromPredefinedFacade<ILeaderBase, LeaderPositionBindingKind>(facade => facade.PositionBindingKind);
        _valueSetterProvider = valueSetterProvider;
        _leaderTransformer = leaderTransformer;
        _drawingDataByLeaderTemplateCache = drawingDataByLeaderTemplateCache;
        _drawingDataByDwgViewTemplateCache = drawingDataByDwgViewTemplateCache;
        _repository = repository;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        router.ForProducts<IProductWithDwgViewTemplatePresenceDescription>()
              .ForViews<IAnyViewDescription>()
              .ForFamilies<ILeaderBase>()
              .Do((id, data) =>
              {
                  // Reads the presence from the nested router data; a non-null presence gives
                  // true, a null presence gives false.
                  var getTransformMatrix = data.Item1.Item1.Item2.DwgViewTemplatePresence != null;
                  SetPositionBindingKindPropertyInstanceValueSetter(id, getTransformMatrix);
              });
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByDwgViewTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // Messages whose instance is no longer in the cache are skipped, so their leaders keep
        // whatever setter they already had.
        foreach (var message in pack)
            if (_drawingDataByDwgViewTemplateCache.TryGetCachedData(message.EventArgs.InstanceId, out var drawingData))
            {
                // Walks AllDataCacheEntries and passes false for each leader, whatever product the
                // leader belongs to.
                foreach (var leaderCache in drawingData.Leaders.AllDataCacheEntries)
                {
                    var leaderFamilyId = new FamilyId(leaderCache.Id);

                    SetPositionBindingKindPropertyInstanceValueSetter(leaderFamilyId, false);
                }
            }

        return Task.CompletedTask;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<DrawingDataByLeaderTemplate>, TopLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        // One read connection serves the whole pack and is disposed when the method returns,
        // including when an exception is thrown.
        using var connection = _repository.ReadConnection(true);

        foreach (var message in pack)
        {
            // The same id is both the cache key and the source of the model id used to look up the
            // product.
            var dwgViewTemplateId = message.EventArgs.InstanceId;

            if (_drawingDataByLeaderTemplateCache.TryGetCachedData(dwgViewTemplateId, out var drawingData))
            {
                // If the product cannot be found, that entry's leaders are left untouched.
                if (connection.TryGetProduct(dwgViewTemplateId.DataObjectId.ModelId, out var product))
                {
                    // Computed once per message, so every leader in the entry gets the same flag.
                    var canBeWithDwgViewTemplate = product.ContainsPredefinedFamilies<IDwgViewTemplate>();

                    foreach (var leaderCache in drawingData.Leaders)
                    {
                        var leaderFamilyId = new FamilyId(leaderCache.Id);

                        SetPositionBindingKindPropertyInstanceValueSetter(leaderFamilyId, canBeWithDwgViewTemplate);
                    }
                }
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Each call builds a new setter holding the leader id, the flag and the shared transformer,
    /// keyed by the leader's FamilyId combined with the position binding kind field id.
    /// </summary>
    private void SetPositionBindingKindPropertyInstanceValueSetter(FamilyId leaderFamilyId, bool isReadOnlyForced)
        => _valueSetterProvider.SetCustomValueSetter(new InstanceFieldId(leaderFamilyId, _positionBindingKindFieldId),
                                                     new LeaderPositionBindingKindPropertyInstanceValueSetter(leaderFamilyId, isReadOnlyForced,
                                                                                                              _leaderTransformer));
}
