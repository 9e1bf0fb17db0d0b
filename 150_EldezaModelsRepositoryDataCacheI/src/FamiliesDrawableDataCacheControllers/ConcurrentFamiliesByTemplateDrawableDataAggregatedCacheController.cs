using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

/// <summary>
/// Holds one family controller per family facade type, one instance per project scope, and
/// subscribes to instance property change events from product views.
/// </summary>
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
        // Keyed by FamilyFacadeType, so each family kind maps to the single controller registered
        // for it.
        _controllers = controllers.ToConstantDictionary(c => c.FamilyFacadeType);
    }
}
