/*
 * Pool policy for per-batch dictionaries. New ones are presized to the current publisher count.
 * Returned ones keep their keys but have every list cleared, and are always accepted back.
 */
using Microsoft.Extensions.ObjectPool;

namespace Eldeza.EventBroker.Strategies.Implementation;

internal sealed class
  PublisherDefinitionDictionaryPooledObjectPolicy<TDictionaryKey, TListArg> :
  IPooledObjectPolicy<Dictionary<TDictionaryKey, List<TListArg>>>
{
  private readonly IConcurrentPublishersCountProvider _countProvider;

  public PublisherDefinitionDictionaryPooledObjectPolicy(IConcurrentPublishersCountProvider countProvider)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(countProvider);

    _countProvider = countProvider;
  }

  /// <summary>
  /// The count is taken under the list's read lock, only when the pool has no dictionary to reuse.
  /// </summary>
  public Dictionary<TDictionaryKey, List<TListArg>> Create() => new(_countProvider.PublishersCount);

  public bool Return(Dictionary<TDictionaryKey, List<TListArg>> obj)
  {
    Guard
      .ThrowIf
      .Argument
      .IsNull(obj);

    foreach (var list in obj.Values)
    {
      list.Clear();
    }

    return true;
  }
}
