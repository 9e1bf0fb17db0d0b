/*
 * Builds a table view's tree structure from cached content and turns cache changes into table-view
 * change notifications. CalculateTreeStructure needs both the current profile and the nested
 * instances to have loaded data. It gathers the loaded instances into a constant dictionary and
 * passes them, with the profile and the value info, to the injected calculator. OnRaise receives
 * batched cache-change events, reduces them to distinct instance ids and publishes one
 * IProductTableViewChanged event per id.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.TableView.DataVisualisation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewTreeStructureProvider :
  IConcurrentTableViewTreeStructureProvider,
  IConcurrentEventSubscriber<IDataCacheEntry<TableViewContent>,
    AnyLevelDataCacheChangedEventArgs,
    IPublicationOnPause200MsInEventStormingStrategy,
    IAnyThreadExecutorStrategy>
{
  private readonly IConcurrentTableViewTreeStructureCalculator _treeStructureCalculator;

  private readonly IConcurrentEventPublisher _eventPublisher;

  private readonly IConcurrentClientPropertyInfoProvider _propertyInfoProvider;

  public ConcurrentTableViewTreeStructureProvider(
    IConcurrentEventPublisher eventPublisher,
    IConcurrentTableViewTreeStructureCalculator treeStructureCalculator,
    IConcurrentClientPropertyInfoProvider propertyInfoProvider)
  {
    ThrowIf.Argument.IsNull(propertyInfoProvider, nameof(propertyInfoProvider));
    ThrowIf.Argument.IsNull(treeStructureCalculator, nameof(treeStructureCalculator));
    ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));

    _eventPublisher = eventPublisher;
    _treeStructureCalculator = treeStructureCalculator;
    _propertyInfoProvider = propertyInfoProvider;
  }

  public TableViewResult<TableViewTreeStructure> CalculateTreeStructure(TableViewContent tableViewContent, CancellationToken cancellationToken)
  {
    ThrowIf.Argument.IsNull(tableViewContent, nameof(tableViewContent));

    // Cancellation is checked before any cache data is read; the same token is also passed on to
    // the calculator for the long-running work.
    cancellationToken.ThrowIfCancellationRequested();

    // If either cache entry has no data yet, the result is Unavailable with NotReady and no
    // calculation is attempted, so a partial tree is never built.
    if (!tableViewContent.CurrentProfile.TryGetData(out TableViewProfile? profile))
    {
      return TableViewResult<TableViewTreeStructure>.Unavailable(TableViewStatus.NotReady);
    }

    if (!tableViewContent.NestedInstances.TryGetData(out IProductWithNestedInstances? productWithNestedInstances))
    {
      return TableViewResult<TableViewTreeStructure>.Unavailable(TableViewStatus.NotReady);
    }

    // The product id comes from the profile entry's Id, not from the nested-instances entry.
    return TableViewResult<TableViewTreeStructure>.Available(
      _treeStructureCalculator.Calculate(
        new ProductId(tableViewContent.CurrentProfile.Id),
        profile,
        CollectLoadedInstances(productWithNestedInstances.NestedInstances),
        _propertyInfoProvider.ValueInfoProvider,
        cancellationToken));
  }

  private static InstancesCollection CollectLoadedInstances(
    Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IDataCacheEntry<IInstanceWithEveryFamily>> instanceEntries)
  {
    // The capacity is the entry count, an upper bound, because entries without data are skipped;
    // for example 5 entries with 3 loaded give a 3-entry dictionary.
    var builder = ConstantDictionary.CreateBuilder<InstanceId, IInstanceWithEveryFamily>(instanceEntries.Count);
    foreach (IDataCacheEntry<IInstanceWithEveryFamily> entry in instanceEntries)
    {
      if (entry.TryGetData(out IInstanceWithEveryFamily? instance))
      {
        builder.Add(entry.Id, instance);
      }
    }

    return new InstancesCollection(builder.MoveToConstant());
  }

  Task IConcurrentEventSubscriber<IDataCacheEntry<TableViewContent>, AnyLevelDataCacheChangedEventArgs, IPublicationOnPause200MsInEventStormingStrategy, IAnyThreadExecutorStrategy>.OnRaise(
    EventPack<AnyLevelDataCacheChangedEventArgs> pack)
  {
    ThrowIf.Argument.IsNull(pack, nameof(pack));

    // Distinct collapses repeated ids in one pack, so messages for ids A, A and B publish two
    // events, one for A and one for B.
    foreach (InstanceId instanceId in pack.Select(message => message.EventArgs.InstanceId).Distinct())
    {
      _eventPublisher.Publish(typeof(IProductTableViewChanged), new ProductTableViewChangedEventArgs(new ViewId(instanceId)));
    }

    // Publishing happens inside the loop before returning, so an already completed task is
    // returned.
    return Task.CompletedTask;
  }
}
