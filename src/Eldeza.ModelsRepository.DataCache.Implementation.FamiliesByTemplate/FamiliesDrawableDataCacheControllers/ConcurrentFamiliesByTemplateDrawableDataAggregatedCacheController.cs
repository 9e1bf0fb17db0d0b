/*
 * Dispatches drawable families to cache controllers and keeps their cached data current.
 * Controllers are indexed by the facade type each one serves, and a family goes to the first
 * controller whose type it implements. That rule applies both to direct data requests and to
 * property-change events. An event only causes work for a family that some controller already
 * caches, so events never fill a cache for the first time.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal class ConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController:
    IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController,
    IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>
{
    
    private readonly IConcurrentRepository _repository;
    private readonly ConstantDictionary<Type, IConcurrentFamilyByTemplateDrawableDataCacheController> _controllers;

    public ConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController(IReadOnlyList<IConcurrentFamilyByTemplateDrawableDataCacheController> controllers, IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(controllers);
        _repository = repository;
        // Keying by FamilyFacadeType makes each registered controller reachable by the type of
        // family it builds data for.
        _controllers = controllers.ToConstantDictionary(c => c.FamilyFacadeType);
    }

    /// <summary>
    /// The family's data is built and pushed by the controller of the facade type the family implements.
    /// </summary>
    public IDataCacheEntry<TData> PushDataAndGetAs<TData>(IDrawable family) where TData : class, IDrawableFamilyData
    {
        Guard.ThrowIf.Argument.IsNull(family);
        // The cast fails with an invalid cast unless the entry the chosen controller returns is an
        // IDataCacheEntry<TData>, so the caller must ask for the data type that controller
        // produces.
        return (IDataCacheEntry<TData>)GetController(family).PushData(family);
    }

    /// <summary>
    /// A changed family whose data one of the controllers holds is read again and its data pushed anew.
    /// </summary>
    Task IConcurrentEventSubscriber<IProductView, InstancePropertyChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<InstancePropertyChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);
        var changedFamilies = pack.Select(message => message.EventArgs.FieldId.FamilyId)
            .Where(familyId => _controllers.Values.Any(controller => controller.Contains(familyId))).Distinct().ToList();
        // Returning before a read connection is opened keeps events about uncached families cheap.
        if (changedFamilies.Count == 0)
        {
            return Task.CompletedTask;
        }

        using var connection = _repository.ReadConnection();
        foreach (var familyId in changedFamilies)
        {
            // A family that is no longer found, or is not drawable, is skipped, and its previously
            // cached data is left untouched.
            if (connection.TryGetPredefinedFamily(familyId, out var family) && family.TryCast<IDrawable>(out var drawable))
            {
                GetController(drawable).PushData(drawable);
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// First throws InvalidOperationException when no controller's facade type matches the family.
    /// </summary>
    private IConcurrentFamilyByTemplateDrawableDataCacheController GetController(IDrawable family) =>
        _controllers.Values.First(controller => controller.FamilyFacadeType.IsInstanceOfType(family));
}
