/*
 * FASTER session callbacks that report each upsert's and delete's effect on heap size to a log
 * size manager built from the given creator. In-place writes and deletes report differences, while
 * newly appended records report their full key and value size; Dispose passes to that manager,
 * ending its eviction subscription.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking
{
    using System;
    using Eldeza.FasterKV.FasterStorage;
    using FASTER.core;
    using Prisarix.Common.Guard;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
    internal sealed class FasterSizeTrackingCallbacksForUpsertAndDelete<TFasterKey, TFasterValue> :
        SimpleFunctions<TFasterKey, TFasterValue>, IDisposable
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
        where TFasterKey : class, IFasterKey
        where TFasterValue : class, IFasterValue
    {
        private readonly IFasterLogSizeManager _logSizeManager;

        public FasterSizeTrackingCallbacksForUpsertAndDelete(IConcurrentFasterLogSizeManagerCreator logSizeManagerCreator,
            IFasterLogExtendedOperations logExtendedOperations,
            IFasterLogEventsSubscriptionProvider<TFasterKey, TFasterValue> logEventsSubscriptionProvider,
            IConcurrentHeapSizeTracker heapSizeTracker)
        {
            ThrowIf.Argument.IsNull(logEventsSubscriptionProvider);
            ThrowIf.Argument.IsNull(logExtendedOperations);
            ThrowIf.Argument.IsNull(logSizeManagerCreator);
            ThrowIf.Argument.IsNull(heapSizeTracker);

            _logSizeManager = logSizeManagerCreator.Create(logExtendedOperations, logEventsSubscriptionProvider,
                heapSizeTracker);
        }

        public override bool ConcurrentWriter(ref TFasterKey key, ref TFasterValue input,
            ref TFasterValue newValue, ref TFasterValue locationToPlaceNewValue, ref TFasterValue output,
            ref UpsertInfo upsertInfo)
        {
            ThrowIf.Argument.IsNull(locationToPlaceNewValue);
            ThrowIf.Argument.IsNull(newValue);

            // An in-place update reports only the change; example: an old value of 100 bytes and a
            // new one of 150 give +50, and a smaller new value gives a negative delta.
            var upsertSize = newValue.SizeInBytes - locationToPlaceNewValue.SizeInBytes;

            // Storing the new value into the record is what performs the update; returning true
            // tells FASTER the in-place write succeeded.
            locationToPlaceNewValue = newValue;

            _logSizeManager.AddTrackedSize(upsertSize);

            return true;
        }

        public override void PostSingleWriter(ref TFasterKey key, ref TFasterValue input,
            ref TFasterValue existingValue, ref TFasterValue locationToPlaceExisitngValue, ref TFasterValue output,
            ref UpsertInfo upsertInfo, WriteReason reason)
        {
            ThrowIf.Argument.IsNull(locationToPlaceExisitngValue);
            ThrowIf.Argument.IsNull(key);

            // A copy to the tail places a new record in memory. Its earlier copy's size is removed
            // when that copy is evicted, so the new record counts in full.
            if (reason == WriteReason.CopyToTail)
            {
                _logSizeManager.AddTrackedSize(key.SizeInBytes + locationToPlaceExisitngValue.SizeInBytes);
                return;
            }

            // Every other write reason also counts the whole new record; example: key 40 and value
            // 100 add 140.
            var recordSize = key.SizeInBytes + locationToPlaceExisitngValue.SizeInBytes;

            _logSizeManager.AddTrackedSize(recordSize);
        }

        public override bool ConcurrentDeleter(ref TFasterKey key, ref TFasterValue valueToDelete,
            ref DeleteInfo deleteInfo)
        {
            ThrowIf.Argument.IsNull(valueToDelete);
            ThrowIf.Argument.IsNull(key);

            // Only the value is removed at first, since the key stays in the record as a
            // tombstone; example: key 40 and value 100 give -100.
            _logSizeManager.AddTrackedSize(-valueToDelete.SizeInBytes);

            // A record marked Invalid no longer counts at all, so its key size is removed too.
            if (deleteInfo.RecordInfo.Invalid)
            {
                _logSizeManager.AddTrackedSize(-key.SizeInBytes);
            }

            return true;
        }

        public override void PostSingleDeleter(ref TFasterKey keyForTombstoneRecord, ref DeleteInfo deleteInfo)
        {
            ThrowIf.Argument.IsNull(keyForTombstoneRecord);

            // A new tombstone appended at the tail holds just the key, the same amount eviction
            // later subtracts for it.
            _logSizeManager.AddTrackedSize(keyForTombstoneRecord.SizeInBytes);
        }

        public void Dispose() => _logSizeManager.Dispose();
    }
}
