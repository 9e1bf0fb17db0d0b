/*
 * Keeps a lock-protected set of internal publishers, each tagged with a topic type and an
 * event-args type, and fans published messages out to every publisher whose definition matches.
 * Subscribing and removing change the set under a write lock and bump a version counter.
 * Publishing reads a cached Snapshot that groups publishers by definition and is rebuilt only when
 * the version has moved. Derived classes choose the publisher type through CreatePublisher. Batch
 * publishing borrows a pooled dictionary and ArrayPool arrays and returns them in a finally block.
 */
using System.Buffers;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.Utils;
using Microsoft.Extensions.ObjectPool;
using Prisarix.Extensions;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal abstract class ConcurrentPublisherList<TInternalPublisher> : IConcurrentPublishersCountProvider, IDisposable
  where TInternalPublisher : class, IConcurrentInternalPublisher
{

  internal ConcurrentPublisherList(
    IConcurrentExceptionLogger logger,
    IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> raiseExecutorStrategyProviders)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(raiseExecutorStrategyProviders);

    Guard
      .ThrowIf
      .Argument
      .IsNull(logger);

    Logger = logger;

    _raiseExecutorStrategyProviders = raiseExecutorStrategyProviders;

    // The pool policy receives this instance as its count provider, so each fresh pooled
    // dictionary is presized from PublishersCount at the moment it is created.
    var provider = new DefaultObjectPoolProvider();

    var policy = new PublisherDefinitionDictionaryPooledObjectPolicy<PublisherDefinition, EventArgs>(this);

    _objectPool = provider.Create(policy);
  }

  private readonly NonPumpingReaderWriterLockWrapper _rwLock = new(LockRecursionPolicy.SupportsRecursion);

  /// <summary>
  /// Pairs are compared by value, so the same publisher under the same definition is stored once,
  /// and Remove only matches when given the definition rebuilt from the same type arguments.
  /// </summary>
  private readonly HashSet<(PublisherDefinition Definition, TInternalPublisher Publisher)> _publishers = new();

  /// <summary>
  /// Starts at 1 while a default Snapshot has Version 0, so the first GetSnapshot call always
  /// builds a real snapshot instead of returning the default one whose dictionary is null.
  /// </summary>
  private int _version = 1;

  private readonly IReadOnlyList<IConcurrentRaiseExecutorStrategyProvider> _raiseExecutorStrategyProviders;

  private readonly ObjectPool<Dictionary<PublisherDefinition, List<EventArgs>>> _objectPool;

  /// <summary>
  /// This object contain copy of inner list state.
  /// It used for broadcasting messages from publisher to receivers.
  /// </summary>
  private Snapshot _snapshot;

  private readonly object _snapshotLock = new();

  protected readonly IConcurrentExceptionLogger Logger;
  protected abstract TInternalPublisher
    CreatePublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(IConcurrentRaiseExecutorStrategy strategy)
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy;

  internal ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>
    PrepareSubscriber<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>()
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
  {
    var definition = new PublisherDefinition(typeof(TEventTopic), typeof(TEventArgs));

    // First throws InvalidOperationException when no registered provider's MarkInterface equals
    // TRaiseExecutorStrategy.
    var executorStrategyProvider = _raiseExecutorStrategyProviders
      .First(item => item.MarkInterface == typeof(TRaiseExecutorStrategy));

    var publisher = CreatePublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(executorStrategyProvider.Strategy);

    using var writeLockDisposable = _rwLock.UsingWriteLock();
    _publishers.Add((definition, publisher));
    _version++;

    // The cast throws InvalidCastException if the derived class built a publisher that does not
    // implement this generic interface.
    return (IConcurrentInternalPublisher<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>)publisher;
  }

  internal Task RemoveSubscriberAsync<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
    ISubscriberHandle<TEventTopic, TEventArgs, TPublishStrategy, TRaiseExecutorStrategy> subscriberHandle)
    where TEventArgs : EventArgs
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(subscriberHandle);

    var definition = new PublisherDefinition(typeof(TEventTopic), typeof(TEventArgs));
    // A handle of another type throws InvalidCastException here; one of the right type that is not
    // in the set throws InvalidOperationException below.
    var publisher = (TInternalPublisher)subscriberHandle;

    using (_rwLock.UsingWriteLock())
    {
      if (!_publishers.Remove((definition, publisher)))
      {
        throw new InvalidOperationException($"{subscriberHandle} is not registered!");
      }

      _version++;
    }

    return publisher.DisposeAsync().AsTask();
  }

  /// <summary>
  /// The snapshot is rebuilt only after a version change. The field is read and written under a
  /// private lock, so every caller gets a complete snapshot.
  /// </summary>
  private Snapshot GetSnapshot()
  {
    lock (_snapshotLock)
    {
      // _version is read here without the reader-writer lock; a change made after the Snapshot
      // constructor captured its Version only makes the next call rebuild.
      if (_snapshot.Version == _version)
      {
        return _snapshot;
      }

      _snapshot = new Snapshot(this);
      return _snapshot;
    }
  }

  internal void TryAddMessage(Type targetType, EventArgs args)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(args);

    Guard
      .ThrowIf
      .Argument
      .IsNull(targetType);

    var snapshot = GetSnapshot();
    var messageType = args.GetType();

    foreach (var (definition, group) in snapshot)
    {
      // Example: a publisher defined for (ITopic, EventArgs) receives any args published with a
      // targetType implementing ITopic, while one defined for (ITopic, MyArgs) receives only
      // MyArgs or subclasses.
      if (!definition.TargetType.IsAssignableFrom(targetType) || !definition.EventArgsType.IsAssignableFrom(messageType))
      {
        continue;
      }

      foreach (var publisher in group)
      {
        publisher.Add(args);
      }
    }
  }

  internal void TryAddMessages(Type targetType, IReadOnlyList<EventArgs> argsList)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(argsList);

    Guard
      .ThrowIf
      .Argument
      .IsNull(targetType);

    // The pooled dictionary can still hold keys from earlier batches, now with empty lists; those
    // keys are skipped below.
    var batchDictionary = _objectPool.Get();
    PublisherDefinition[]? filteredDefinitions = null;
    List<EventArgs>[]? groups = null;

    try
    {
      var snapshot = GetSnapshot();
      var snapshotKeys = snapshot.Keys;

      filteredDefinitions = ArrayPool<PublisherDefinition>.Shared.Rent(snapshotKeys.Count);

      int index = 0;
      foreach (var key in snapshotKeys)
      {
        if (key.TargetType.IsAssignableFrom(targetType))
        {
          filteredDefinitions[index++] = key;
        }
      }

      // Each definition matching the current message type fills at most one slot, so index slots
      // are enough; Rent(0) just yields an empty array.
      groups = ArrayPool<List<EventArgs>>.Shared.Rent(index);

      {
        int groupsIndex = 0;
        Type? messageType = null;
        for (var argsIndex = 0; argsIndex < argsList.Count; argsIndex++)
        {
          var args = argsList[argsIndex];
          var argsType = args.GetType();
          // Matching groups are recomputed only when the runtime type differs from the previous
          // message, so a batch [A, A, B] scans the definitions twice, once for the first A and
          // once for B.
          if (argsType != messageType)
          {
            messageType = argsType;
            groupsIndex = 0;
            for (var defIndex = 0; defIndex < index; defIndex++)
            {
              var publisherDefinition = filteredDefinitions[defIndex];
              if (publisherDefinition.EventArgsType.IsAssignableFrom(argsType))
              {
                groups[groupsIndex++] = batchDictionary.GetOrAdd(publisherDefinition, static () => new List<EventArgs>());
              }
            }
          }

          for (int groupsIndex2 = 0; groupsIndex2 < groupsIndex; groupsIndex2++)
          {
            groups[groupsIndex2].Add(args);
          }
        }
      }

      foreach (var (publisherDefinition, messages) in batchDictionary)
      {
        // Empty lists come from stale keys of earlier batches or from definitions no message
        // matched; skipping them also avoids indexing the snapshot with a stale key it may lack.
        if (messages.IsEmpty())
        {
          continue;
        }

        // Each publisher receives the whole per-definition list in one Add call; that list is
        // cleared when the dictionary goes back to the pool in finally.
        foreach (var publisher in snapshot[publisherDefinition])
        {
          publisher.Add(messages);
        }
      }
    }
    finally
    {
      _objectPool.Return(batchDictionary);

      if (groups is not null)
      {
        ArrayPool<List<EventArgs>>.Shared.Return(groups, true);
      }

      if (filteredDefinitions is not null)
      {
        ArrayPool<PublisherDefinition>.Shared.Return(filteredDefinitions, true);
      }
    }
  }

  int IConcurrentPublishersCountProvider.PublishersCount
  {
    get
    {
      using var readLockDisposable = _rwLock.UsingReadLock();

      return _publishers.Count;
    }
  }

  /// <summary>
  /// Only the lock is released here; publishers still in the set are not disposed.
  /// </summary>
  public void Dispose() => _rwLock.Dispose();

  private readonly struct Snapshot
  {
    internal readonly int Version;
    private readonly Dictionary<PublisherDefinition, List<TInternalPublisher>> _groupsByDefinition;

    public Snapshot(ConcurrentPublisherList<TInternalPublisher> owner)
    {
      Guard
        .ThrowIf
        .Argument
        .IsNull(owner);

      var arrayPool = ArrayPool<(PublisherDefinition, TInternalPublisher)>.Shared;
      (PublisherDefinition, TInternalPublisher)[]? itemsBuffer = null;

      try
      {
        int count;
        // Version and contents are captured under one read lock, so the recorded Version always
        // matches the copied set.
        using (owner._rwLock.UsingReadLock())
        {
          Version = owner._version;
          count = owner._publishers.Count;
          itemsBuffer = arrayPool.Rent(count);
          owner._publishers.CopyTo(itemsBuffer, 0);
        }

        var copyList = itemsBuffer.AsSpan(0, count);

        // A first pass counts publishers per definition so each list below is allocated at its
        // exact size; pairs (D1,p1), (D1,p2), (D2,p3) give counts 2 and 1.
        var countByDefinition = new Dictionary<PublisherDefinition, int>();
        foreach (var (definition, _) in copyList)
        {
          countByDefinition.TryAdd(definition, 0);
          countByDefinition[definition]++;
        }

        _groupsByDefinition = new Dictionary<PublisherDefinition, List<TInternalPublisher>>();

        foreach (var (definition, publisher) in copyList)
        {
          if (!_groupsByDefinition.TryGetValue(definition, out var list))
          {
            list = new List<TInternalPublisher>(countByDefinition[definition]);
            _groupsByDefinition.Add(definition, list);
          }

          list.Add(publisher);
        }
      }
      finally
      {
        if (itemsBuffer is not null)
        {
          arrayPool.Return(itemsBuffer, true);
        }
      }
    }

    public Dictionary<PublisherDefinition, List<TInternalPublisher>>.KeyCollection Keys => _groupsByDefinition.Keys;

    public Dictionary<PublisherDefinition, List<TInternalPublisher>>.Enumerator GetEnumerator() => _groupsByDefinition.GetEnumerator();

    public List<TInternalPublisher> this[PublisherDefinition key] => _groupsByDefinition[key];
  }
}
