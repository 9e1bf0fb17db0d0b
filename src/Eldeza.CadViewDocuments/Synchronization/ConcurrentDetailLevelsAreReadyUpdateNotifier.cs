/*
 * Converts each batch of detail-levels-ready events into one InstancesChanged notification
 * carrying a set of the entity ids from that batch.
 */
using System;
using System.Threading.Tasks;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.CadViewEntities.MeshDetailLevelsStoring;

namespace Eldeza.CadViewDocuments.Synchronization
{
  [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
  internal sealed class ConcurrentDetailLevelsAreReadyUpdateNotifier
    :
    IConcurrentInstanceUpdateNotifier,
    IConcurrentEventSubscriber<
      IConcurrentInstanceDetailLevelsStorage,
      DetailLevelsAreReadyEventArgs,
      IPublicationByTimerStrategy,
      IAnyThreadExecutorStrategy
    >
  {
    public event EventHandler<ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId>>? InstancesChanged;

    public Task OnRaise(EventPack<DetailLevelsAreReadyEventArgs> pack)
    {
      Guard.ThrowIf.Argument.IsNull(pack);

      // With no subscribers the set is never built, because the null-conditional call skips
      // evaluating its arguments.
      InstancesChanged?.Invoke(
        this,
        pack
          .ToConstantSet
          (
            m => m.EventArgs.EntityId
          )
      );

      // Handlers have already run synchronously inside Invoke when this completed task is
      // returned.
      return Task.CompletedTask;
    }
  }
}
