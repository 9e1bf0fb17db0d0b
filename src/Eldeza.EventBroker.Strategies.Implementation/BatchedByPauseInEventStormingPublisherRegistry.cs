/*
 * Holds the set of registered batched publishers plus a cached snapshot of it for iteration.
 * Adding or removing a publisher that actually changes the set drops the cache, so the next
 * GetSnapshot rebuilds it once and later calls reuse it.
 */
using System.Collections.Generic;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class BatchedByPauseInEventStormingPublisherRegistry
{
  private readonly HashSet<IConcurrentBatchedByPauseInEventStormingInternalPublisher>
    _registeredPublishers = new();

  /// <summary>
  /// Null means the snapshot is stale and GetSnapshot must rebuild it.
  /// </summary>
  private ConstantList<IConcurrentBatchedByPauseInEventStormingInternalPublisher>? _cachedSnapshot;

  public int Count => _registeredPublishers.Count;

  public void AddPublisher(IConcurrentBatchedByPauseInEventStormingInternalPublisher publisher)
  {
    Guard.ThrowIf.Argument.IsNull(publisher);

    // HashSet.Add returns false for a duplicate, so re-adding a known publisher keeps the cached
    // snapshot.
    if (_registeredPublishers.Add(publisher))
      _cachedSnapshot = null;
  }

  public void RemovePublisher(IConcurrentBatchedByPauseInEventStormingInternalPublisher publisher)
  {
    Guard.ThrowIf.Argument.IsNull(publisher);

    if (_registeredPublishers.Remove(publisher))
      _cachedSnapshot = null;
  }

  public ReadOnlyList<IConcurrentBatchedByPauseInEventStormingInternalPublisher> GetSnapshot()
  {
    // Copying the field into a local keeps the null check and the return working on the same
    // instance.
    var snapshot = _cachedSnapshot;
    if (snapshot == null)
    {
      snapshot = _registeredPublishers.ToConstantList();
      _cachedSnapshot = snapshot;
    }

    return snapshot.Value;
  }
}
