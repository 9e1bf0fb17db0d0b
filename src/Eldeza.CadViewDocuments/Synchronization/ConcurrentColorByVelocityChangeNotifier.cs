/*
 * Turns each batch of color-by-velocity cache change events into a single InstancesChanged
 * notification. The notification carries a set of the top instance ids named in that batch.
 */
using System;
using System.Threading.Tasks;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Synchronization
{
  [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
  internal sealed class ConcurrentColorByVelocityChangeNotifier
    :
    IConcurrentInstanceUpdateNotifier,
    IConcurrentEventSubscriber<
      IDataCacheEntry<IColorByVelocityData>,
      AnyLevelDataCacheChangedEventArgs,
      IPublicationByTimerStrategy,
      IAnyThreadExecutorStrategy
    >
  {
    public event EventHandler<ConstantSet<InstanceId>>? InstancesChanged;

    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
      Guard.ThrowIf.Argument.IsNull(pack);

      // The null-conditional call skips building the set when nothing is subscribed, because its
      // arguments are evaluated only if the event has handlers.
      InstancesChanged?.Invoke(
        this,
        pack
          .ToConstantSet(
            message => message.EventArgs.InstanceId.GetTopInstanceId()
          )
      );

      // Invoke runs handlers synchronously, so they have finished before this completed task is
      // returned.
      return Task.CompletedTask;
    }
  }
}
