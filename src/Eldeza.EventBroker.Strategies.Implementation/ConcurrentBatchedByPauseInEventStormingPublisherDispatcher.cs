/*
 * Runs one background thread that all batched publishers share. It is started when a registration
 * finds it stopped with publishers present and stopped when an unregistration leaves none. The
 * thread wakes on Signal or every 10 ms, takes a registry snapshot under the read lock and calls
 * ProcessEvents on each publisher outside that lock. _processingThreadLock serialises starting and
 * stopping the thread, and _publisherRegistryLock guards the registry.
 */
using System.Threading;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class ConcurrentBatchedByPauseInEventStormingPublisherDispatcher
{
  private const string ThreadName = "BatchedByPauseInEventStormingPublisher_DispatcherThread";

  private readonly BatchedByPauseInEventStormingPublisherRegistry _publisherRegistry = new();
  private readonly NonPumpingReaderWriterLockWrapper _publisherRegistryLock = new(LockRecursionPolicy.NoRecursion);

  private readonly NonPumpingReaderWriterLockWrapper _processingThreadLock = new(LockRecursionPolicy.NoRecursion);
  private readonly AutoResetEvent _processSignal = new(false);

  private Thread? _processingThread;

  /// <summary>
  /// Volatile so the loop sees the false written by JoinThreadIfNecessary.
  /// </summary>
  private volatile bool _isRunning;

  private static readonly Lazy<ConcurrentBatchedByPauseInEventStormingPublisherDispatcher> LazyInstance = new(() => new ConcurrentBatchedByPauseInEventStormingPublisherDispatcher());
  public static ConcurrentBatchedByPauseInEventStormingPublisherDispatcher Instance => LazyInstance.Value;

  public void RegisterPublisher(IConcurrentBatchedByPauseInEventStormingInternalPublisher publisher)
  {
    Guard.ThrowIf.Argument.IsNull(publisher);

    using (_publisherRegistryLock.UsingWriteLock())
    {
      _publisherRegistry.AddPublisher(publisher);
    }

    // Called after the write lock is released, because it takes a read lock on the same
    // non-recursive lock.
    CreateThreadIfNecessary();
  }

  public void UnregisterPublisher(IConcurrentBatchedByPauseInEventStormingInternalPublisher publisher)
  {
    Guard.ThrowIf.Argument.IsNull(publisher);

    using (_publisherRegistryLock.UsingWriteLock())
    {
      _publisherRegistry.RemovePublisher(publisher);
    }

    JoinThreadIfNecessary();
  }

  public void Signal() => _processSignal.Set();

  private void CreateThreadIfNecessary()
  {
    using var _ = _processingThreadLock.UsingWriteLock();

    using var __ = _publisherRegistryLock.UsingReadLock();

    if (_isRunning) return;
    // The count is checked again because the publisher may already have been unregistered by the
    // time the thread locks are taken.
    if (_publisherRegistry.Count == 0) return;

    _isRunning = true;
    _processingThread = new Thread(ProcessingLoop)
    {
      IsBackground = true,
      Name = ThreadName
    };
    _processingThread.Start();

    // The signal makes the first pass run at once instead of after the 10 ms timeout.
    _processSignal.Set();
  }

  private void JoinThreadIfNecessary()
  {
    using var _ = _processingThreadLock.UsingWriteLock();

    // Released before the join: the loop takes this read lock, which waits behind a registering writer.
    using (_publisherRegistryLock.UsingReadLock())
    {
      if (!_isRunning) return;
      if (_publisherRegistry.Count > 0) return;
    }

    _isRunning = false;
    // Waking the loop lets it see _isRunning as false and exit after at most one more pass.
    _processSignal.Set();

    // ReSharper disable once PossibleNullReferenceException
    _processingThread.Join();
  }

  private void ProcessingLoop()
  {
    while (_isRunning)
    {
      // The 10 ms timeout is a fallback poll, so a timer that runs out without a new Signal is
      // still checked within about 10 ms.
      _processSignal.WaitOne(10);

      ReadOnlyList<IConcurrentBatchedByPauseInEventStormingInternalPublisher> publishers;
      using (_publisherRegistryLock.UsingReadLock())
      {
        publishers = _publisherRegistry.GetSnapshot();
      }

      // Publishers run outside the lock, so a publisher can register or unregister while a pass is
      // in progress.
      foreach (var publisher in publishers)
        publisher.ProcessEvents();
    }
  }
}
