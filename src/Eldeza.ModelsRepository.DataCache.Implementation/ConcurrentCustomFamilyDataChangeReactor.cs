/*
 * Turns batched change events on custom family descriptions and on repository property
 * descriptions into resynchronization requests for the custom family data controller. Each handler
 * gathers the instance ids from its event pack into a set. It passes that set in a single
 * SynchronizeData call and then completes synchronously.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
  [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
  internal sealed class ConcurrentCustomFamilyDataChangeReactor
    : IConcurrentEventSubscriber<ICustomFamilyDescription, ReferenceCollectionFieldItemChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
      IConcurrentEventSubscriber<ICustomFamilyDescription, PropertyChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
      IConcurrentEventSubscriber<IRepositoryPropertyDescription, PropertyChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
  {
    private readonly IConcurrentCustomFamilyDataController _familyDataController;

    public ConcurrentCustomFamilyDataChangeReactor(IConcurrentCustomFamilyDataController familyDataController)
    {
      Guard.ThrowIf.Argument.IsNull(familyDataController, nameof(familyDataController));

      _familyDataController = familyDataController;
    }

    public Task OnRaise(EventPack<ReferenceCollectionFieldItemChangedEventArgs> pack)
    {
      Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

      // Takes ToObjectId from each reference change, unlike the property handler, which takes Id;
      // duplicates across the pack collapse in the set.
      ConstantSet<InstanceId> descriptionIds = pack.Select(x => x.EventArgs.ToObjectId).ToConstantSet<InstanceId>();
      _familyDataController.SynchronizeData(descriptionIds);

      return Task.CompletedTask;
    }

    /// <summary>
    /// This one handler serves both PropertyChangedEventArgs subscriptions, for custom family
    /// descriptions and for repository property descriptions, because they share this signature.
    /// </summary>
    public Task OnRaise(EventPack<PropertyChangedEventArgs> pack)
    {
      Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

      ConstantSet<InstanceId> descriptionIds = pack.Select(x => x.EventArgs.Id).ToConstantSet<InstanceId>();
      _familyDataController.SynchronizeData(descriptionIds);

      return Task.CompletedTask;
    }
  }
}
