/*
 * Adapts FASTER's log accessor to an interface that only exposes eviction subscription. The
 * observer receives scan iterators over records as they leave memory, and disposing the returned
 * handle ends the subscription.
 */
using FASTER.core;

namespace Eldeza.FasterKV.FasterHeapSizeTracking;

internal sealed class FasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue>
    : IFasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue>
    where TFasterKey : IFasterKey
    where TFasterValue : IFasterValue
{
    private readonly LogAccessor<TFasterKey, TFasterValue> _logAccessor;

    public FasterLogEventsSubscriptionProvider(LogAccessor<TFasterKey, TFasterValue> logAccessor)
    {
        Guard.ThrowIf.Argument.IsNull(logAccessor);

        _logAccessor = logAccessor;
    }

    public IDisposable SubscribeEvictions(IObserver<IFasterScanIterator<TFasterKey, TFasterValue>> evictionObserver)
    {
        Guard.ThrowIf.Argument.IsNull(evictionObserver);

        // The returned handle comes straight from FASTER, so ending the subscription is up to the
        // caller.
        return _logAccessor.SubscribeEvictions(evictionObserver);
    }
}
