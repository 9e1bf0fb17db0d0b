/*
 * Declares how a size manager is built for one FASTER log from its page operations, its eviction
 * events and a heap size tracker.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking;

/// <summary>
/// Creates the size managers of FASTER logs.
/// </summary>
public interface IConcurrentFasterLogSizeManagerCreator
{
    /// <summary>
    /// Keys and values must be classes implementing IFasterKey and IFasterValue, the same
    /// constraints the FASTER cache interface places on them.
    /// </summary>
    IFasterLogSizeManager Create<TFasterKey, TFasterValue>(
        IFasterLogExtendedOperations logExtendedOperations,
        IFasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue> logEventsSubscriptionProvider,
        IConcurrentHeapSizeTracker heapSizeTracker)
        where TFasterKey : class, IFasterKey
        where TFasterValue : class, IFasterValue;
}
