/*
 * Keeps a cache of custom family facades of type TFacade in step with the repository. Entries are
 * keyed by family id. GetOrAdd seeds them from a facade, and the event handlers later re-read each
 * affected family through a read connection. Each such read either replaces the cached facade or
 * clears it when the family no longer exists. Property changes refresh entries based on the
 * changed field's family. Reference changes on the description matching TFacade refresh every
 * family that references that description.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  internal abstract class ConcurrentCustomFamilyFacadeDataCacheControllerBase<TFacade>
    : IConcurrentEventSubscriber<ICustomFamily, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
      IConcurrentEventSubscriber<IReadOnlyCustomFamilyDescription, ReferenceCollectionFieldItemChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>,
      IConcurrentEventSubscriber<IProductInstance, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
    where TFacade : class, ICustomFamilyFacade
  {
    private readonly IConcurrentRepository _concurrentRepository;
    private readonly IConcurrentDataCacheInternal<TFacade> _familyDataCache;
    private readonly IConcurrentFamilyBackwardReferenceProvider _familyBackwardReferenceProvider;
    /// <summary>
    /// Id of the custom family description that corresponds to TFacade, resolved once from the
    /// schema and compared against descriptions in reference events.
    /// </summary>
    private readonly FamilyFacadeId _targetFamilyDescriptionId;

    protected ConcurrentCustomFamilyFacadeDataCacheControllerBase(
      IConcurrentRepository concurrentRepository,
      IConcurrentDataCacheInternal<TFacade> familyDataCache,
      IConcurrentFamilyBackwardReferenceProvider familyBackwardReferenceProvider,
      IConcurrentFamilyFacadeSchema familyFacadeSchema)
    {
      Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
      Guard.ThrowIf.Argument.IsNull(familyDataCache, nameof(familyDataCache));
      Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));
      Guard.ThrowIf.Argument.IsNull(familyBackwardReferenceProvider, nameof(familyBackwardReferenceProvider));

      _concurrentRepository = concurrentRepository;
      _familyDataCache = familyDataCache;
      _familyBackwardReferenceProvider = familyBackwardReferenceProvider;
      _targetFamilyDescriptionId = familyFacadeSchema.GetCustomFamilyDescriptionId(typeof(TFacade));
    }

    public IDataCacheEntry<TFacade> GetOrAdd(TFacade facade)
    {
      Guard.ThrowIf.Argument.IsNull(facade, nameof(facade));
      // An existing entry is returned untouched; only a missing entry is filled with the given
      // facade, so a facade passed here never overwrites cached data.
      if (_familyDataCache.TryGetCacheEntry(facade.FamilyId.AsUntyped(), out IDataCacheEntry<TFacade>? entry))
      {
        return entry;
      }

      return _familyDataCache.PushData(facade.FamilyId.AsUntyped(), facade);
    }

    /// <summary>
    /// Serves both InstancePropertyChangedEventArgs subscriptions, for custom families and for
    /// product instances; in either case the family is taken from the changed field's id.
    /// </summary>
    public Task OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
    {
      Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

      using IRepositoryReadConnection readConnection = _concurrentRepository.ReadConnection();

      for (int i = 0; i < pack.Count; i++)
      {
        FamilyId familyId = pack[i].EventArgs.FieldId.FamilyId;
        // The tuple context carries this instance and the open connection into the callback, so
        // the lambda captures nothing and reaches the private UpdateData through it.
        _familyDataCache.ForeachDataBasedOn(
          familyId.AsUntyped(), 
          (ctx, entry) => ctx.Item1.UpdateData(ctx.Item2, entry),
          (this, readConnection));
      }

      return Task.CompletedTask;
    }

    public Task OnRaise(EventPack<ReferenceCollectionFieldItemChangedEventArgs> pack)
    {
      Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

      using IRepositoryReadConnection readConnection = _concurrentRepository.ReadConnection();

      // Duplicate description ids in the pack are collapsed, so each description is processed
      // once.
      foreach (InstanceId descriptionId in pack.Select(m => m.EventArgs.ToObjectId).ToHashSet())
      {
        // Descriptions that cannot be read, or that belong to another facade type, are skipped.
        if (!readConnection.TryGetCustomFamilyDescription(descriptionId.DataObjectId.ModelId, out IReadOnlyCustomFamilyDescription? familyDescription) ||
            familyDescription.FacadeId != _targetFamilyDescriptionId)
        {
          continue;
        }

        // Only the target description itself (the facade check above) triggers refreshing the
        // families that reference it.
        //Обновляем бэкреференсы для других типов фамилий
        foreach (IReadOnlyCustomFamily family in _familyBackwardReferenceProvider.GetBackwardReferences(familyDescription))
        {
          _familyDataCache.ForeachDataBasedOn(
            family.Id.AsUntyped(),
            (ctx, entry) => ctx.Item1.UpdateData(ctx.Item2, entry),
            (this, readConnection));
        }
      }      

      return Task.CompletedTask;
    }

    /// <summary>
    /// Example: if the family behind entry.Id was deleted, TryGetCustomFamily fails and the entry's
    /// data is cleared instead of being left stale.
    /// </summary>
    private void UpdateData(IRepositoryReadConnection readConnection, IDataCacheEntry<TFacade> entry)
    {
      if (readConnection.TryGetCustomFamily(new FamilyId(entry.Id), out IReadOnlyCustomFamily? family))
      {
        _familyDataCache.UpdateData(entry, family.As<TFacade>());
      }
      else
      {
        _familyDataCache.ClearData(entry);
      }
    }
  }
}
