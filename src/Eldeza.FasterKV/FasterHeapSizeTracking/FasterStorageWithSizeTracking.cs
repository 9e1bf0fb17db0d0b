/*
 * Owns a FASTER key-value store whose heap usage is tracked: it builds the store from the given
 * settings, wraps its log for page control and eviction events, and creates one callbacks object
 * that every session shares. Disposal checkpoints the log, then disposes the callbacks and the
 * store in that order.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking
{
    using System;
    using System.Threading.Tasks;
    using Eldeza.FasterKV.FasterStorage;
    using Eldeza.Infrastructure.Model.Exceptions;
    using FASTER.core;
    using Prisarix.Common.Guard;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
    internal sealed class FasterStorageWithSizeTracking<TFasterKey, TFasterValue> : IAsyncDisposable
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
        where TFasterKey : class, IFasterKey
        where TFasterValue : class, IFasterValue
    {
        private readonly FasterKV<TFasterKey, TFasterValue> _storage;
        private readonly FasterSizeTrackingCallbacksForUpsertAndDelete<TFasterKey, TFasterValue> _sizeTrackingCallbacks;

        public FasterStorageWithSizeTracking(FasterKVSettings<TFasterKey, TFasterValue> config,
            IConcurrentFasterLogSizeManagerCreator logSizeManagerCreator, IConcurrentHeapSizeTracker heapSizeTracker)
        {
            ThrowIf.Argument.IsNull(config);
            ThrowIf.Argument.IsNull(logSizeManagerCreator);
            ThrowIf.Argument.IsNull(heapSizeTracker);

            _storage = new FasterKV<TFasterKey, TFasterValue>(config);

            // The extended operations and the subscription provider both act on the same store
            // log.
            var logExtendedOperations = new FasterLogExtendedOperations<TFasterKey, TFasterValue>(_storage.Log);

            var logEventsSubscriptionProvider = new FasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue>(_storage.Log);

            // Building the callbacks creates the log size manager, which subscribes to evictions
            // and may resize the log right away.
            _sizeTrackingCallbacks = new FasterSizeTrackingCallbacksForUpsertAndDelete<TFasterKey, TFasterValue>(
                logSizeManagerCreator, logExtendedOperations,
                logEventsSubscriptionProvider, heapSizeTracker);
        }

        public ClientSession<TFasterKey, TFasterValue, TFasterValue, TFasterValue, Empty,
            FasterSizeTrackingCallbacksForUpsertAndDelete<TFasterKey, TFasterValue>> NewSession()
        {
            // All sessions use the same callbacks instance, so their writes and deletes feed one
            // size manager and one tracker.
            var sessionBuilder = _storage.For(_sizeTrackingCallbacks);

            var session = sessionBuilder.NewSession<FasterSizeTrackingCallbacksForUpsertAndDelete<TFasterKey, TFasterValue>>();

            return session;
        }

        public async ValueTask DisposeAsync()
        {
            // taking checkpoint is important to make sure, that all items are persisted to handle immidiately process restart
            await _storage.TakeHybridLogCheckpointAsync(CheckpointType.FoldOver).ConfigureAwait(false);

            // The callbacks go first so the eviction subscription ends while the store it watches
            // still exists.
            _sizeTrackingCallbacks.Dispose();
            _storage.Dispose();
        }
    }
}
