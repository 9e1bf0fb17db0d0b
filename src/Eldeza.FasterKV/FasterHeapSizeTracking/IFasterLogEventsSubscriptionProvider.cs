using FASTER.core;

namespace Eldeza.FasterKV.FasterHeapSizeTracking;

/// <summary>
/// Subscribes observers to a FASTER log's events.
/// </summary>
public interface IFasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue>
    where TFasterKey : IFasterKey
    where TFasterValue : IFasterValue
{
    /// <summary>
    /// The observer gets an iterator over the records of each page the log evicts from memory.
    /// </summary>
    IDisposable SubscribeEvictions(IObserver<IFasterScanIterator<TFasterKey, TFasterValue>> evictionObserver);
}
