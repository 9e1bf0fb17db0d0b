/*
 * Exposes a FASTER hybrid log's page counts and lets callers grow or shrink the number of pages
 * that may hold data by changing the log's empty-page count. Usable pages are the buffer size
 * minus the empty pages, and comparing that with the allocated page count tells how many pages
 * still await allocation or eviction.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking
{
    using System;
    using Eldeza.FasterKV.FasterStorage;
    using FASTER.core;
    using Prisarix.Common.Guard;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
    internal sealed class FasterLogExtendedOperations<TFasterKey, TFasterValue> :
        IFasterLogExtendedOperations
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
        where TFasterKey : IFasterKey
        where TFasterValue : IFasterValue
    {
        private readonly LogAccessor<TFasterKey, TFasterValue> _logAccessor;

        public FasterLogExtendedOperations(LogAccessor<TFasterKey, TFasterValue> logAccessor)
        {
            ThrowIf.Argument.IsNull(logAccessor);

            _logAccessor = logAccessor;
        }

        /// <summary>
        /// Example: a buffer of 16 pages with 10 kept empty leaves 6; with 4 allocated, 2 wait for
        /// allocation and none for eviction.
        /// </summary>
        private int ConfiguredNotEmptyPageCount => _logAccessor.BufferSize - _logAccessor.EmptyPageCount;

        public uint ConfiguredUsablePageCount
        {
            get
            {
                // A positive count is required before the cast to uint.
                ThrowIf.Invariant.Failed(ConfiguredNotEmptyPageCount > 0);

                return (uint)ConfiguredNotEmptyPageCount;
            }
        }

        public uint PageCountWaitingAllocation =>
            ClampToNonNegativeRange(ConfiguredNotEmptyPageCount - _logAccessor.AllocatedPageCount);

        public uint PageCountWaitingEviction =>
            ClampToNonNegativeRange(_logAccessor.AllocatedPageCount - ConfiguredNotEmptyPageCount);

        public bool HasRecordsInMemory => _logAccessor.HeadAddress != _logAccessor.TailAddress;

        public void FlushAndEvict(bool wait) => _logAccessor.FlushAndEvict(wait);

        public bool TryDecreaseUsablePageCountWhenNotLastPage()
        {
            // Each call moves the limit by one page and refuses once the log's maximum empty-page
            // count is reached.
            if (_logAccessor.EmptyPageCount == _logAccessor.MaxEmptyPageCount)
            {
                return false;
            }

            _logAccessor.EmptyPageCount++;

            return true;
        }

        public bool TryIncreaseUsablePageCount()
        {
            // Zero empty pages means the whole buffer is already usable.
            if (_logAccessor.EmptyPageCount == 0)
            {
                return false;
            }

            _logAccessor.EmptyPageCount--;

            return true;
        }

        /// <summary>
        /// Negative differences become 0, so the unsigned cast never wraps.
        /// </summary>
        private static uint ClampToNonNegativeRange(int value) => (uint)Math.Max(0, value);
    }
}
