/*
 * Keeps a shared heap-size tracker near its limit by resizing a FASTER log's in-memory pages.
 * Writes report size deltas through AddTrackedSize, and eviction notifications arrive through
 * OnNext, whose evicted records are summed and subtracted. After every change, AdjustIfNeeded
 * evicts pages while the tracker is over its limit or adds pages while it is below, running each
 * loop under one lock so adjustments from concurrent callers don't interleave. The constructor
 * subscribes to evictions and makes one adjustment, and Dispose ends the subscription.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking
{
    using System;
    using Eldeza.FasterKV.FasterStorage;
    using Eldeza.Infrastructure.Model.Exceptions;
    using FASTER.core;
    using Prisarix.Common.Guard;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
    internal sealed class FasterLogSizeManager<TFasterKey, TFasterValue> :
        IFasterLogSizeManager, IDisposable, IObserver<IFasterScanIterator<TFasterKey, TFasterValue>>
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
        where TFasterKey : class, IFasterKey
        where TFasterValue : class, IFasterValue
    {
        private readonly IFasterLogPagesManager _logPagesManager;
        private readonly IConcurrentExceptionLogger _exceptionLogger;
        private readonly IConcurrentHeapSizeTracker _heapSizeTracker;
        private readonly IDisposable _logEvictionsSubscriber;
        /// <summary>
        /// Serializes page adjustments only; the tracker itself is updated outside this lock.
        /// </summary>
        private readonly object _adjustmentLock = new object();

        public FasterLogSizeManager(IFasterLogPagesManager logPagesManager,
            IFasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue> logEventsSubscriptionProvider,
            IConcurrentExceptionLogger exceptionLogger, IConcurrentHeapSizeTracker heapSizeTracker)
        {
            ThrowIf.Argument.IsNull(logPagesManager);
            ThrowIf.Argument.IsNull(logEventsSubscriptionProvider);
            ThrowIf.Argument.IsNull(exceptionLogger);
            ThrowIf.Argument.IsNull(heapSizeTracker);

            _logPagesManager = logPagesManager;
            _exceptionLogger = exceptionLogger;
            _heapSizeTracker = heapSizeTracker;
            // Subscribing before the first adjustment lets evictions triggered by that adjustment
            // be seen and subtracted.
            _logEvictionsSubscriber = logEventsSubscriptionProvider.SubscribeEvictions(this);

            AdjustIfNeeded();
        }

        public void AddTrackedSize(long sizeBytes)
        {
            _heapSizeTracker.Add(sizeBytes);

            AdjustIfNeeded();
        }

        void IObserver<IFasterScanIterator<TFasterKey, TFasterValue>>.OnNext(
            IFasterScanIterator<TFasterKey, TFasterValue> iter)
        {
            ThrowIf.Argument.IsNull(iter);

            var evictedRecordsSize = CountEvictedRecordsSize(iter);

            _heapSizeTracker.Add(-evictedRecordsSize);

            AdjustIfNeeded();
        }

        private void AdjustIfNeeded()
        {
            // The limit checks are made before locking and again by each loop inside the lock, so
            // a change by another thread in between only shortens the loop.
            if (_heapSizeTracker.IsOverLimitWithEpsilon)
            {
                lock (_adjustmentLock)
                {
                    EvictOldPages();
                }

                // Returning here keeps one call from both evicting and adding pages.
                return;
            }

            if (_heapSizeTracker.IsBelowLimitWithEpsilon)
            {
                lock (_adjustmentLock)
                {
                    AddNewPages();
                }
            }
        }

        void IObserver<IFasterScanIterator<TFasterKey, TFasterValue>>.OnCompleted()
        {
            // do nothing
        }

        void IObserver<IFasterScanIterator<TFasterKey, TFasterValue>>.OnError(Exception error)
        {
            ThrowIf.Argument.IsNull(error);

            // Errors from the eviction feed are posted to the exception logger instead of being
            // thrown back to the log.
            _exceptionLogger.Post(error);
        }

        private static long CountEvictedRecordsSize(IFasterScanIterator<TFasterKey, TFasterValue> iter)
        {
            long evictedSize = 0;

            while (iter.GetNext(out var info, out var key, out var value))
            {
                evictedSize += EvictedRecordSize(info, key, value);
            }

            return evictedSize;
        }

        private static long EvictedRecordSize(RecordInfo info, TFasterKey? key, TFasterValue? value)
        {
            long recordSize = 0;

            if (key != null)
            {
                recordSize += key.SizeInBytes;
            }

            // A tombstone counts only its key, matching what the delete callbacks add for it;
            // example: key 40 and value 100 give 140, or 40 as a tombstone.
            if (!info.Tombstone && value != null)
            {
                recordSize += value.SizeInBytes;
            }

            return recordSize;
        }

        private void AddNewPages()
        {
            // Each pass adds at most one page and stops once the tracker leaves the below-limit
            // band or the pages manager refuses.
            while (_heapSizeTracker.IsBelowLimitWithEpsilon && _logPagesManager.TryAddNewPageForUse())
            {
            }
        }

        private void EvictOldPages()
        {
            // Each pass shrinks by at most one page and stops once the tracker is no longer over
            // its limit or the pages manager refuses.
            while (_heapSizeTracker.IsOverLimitWithEpsilon && _logPagesManager.TryEvictOldestUsedPage())
            {
            }
        }

        public void Dispose() => _logEvictionsSubscriber.Dispose();
    }
}
