/*
 * Turns requests for more or fewer in-memory pages into single-page changes on the log, refusing
 * when earlier changes have not yet taken effect.
 */
namespace Eldeza.FasterKV.FasterHeapSizeTracking
{
    using Eldeza.FasterKV.FasterStorage;
    using FASTER.core;
    using Prisarix.Common.Guard;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
    internal sealed class FasterLogPagesManager<TFasterKey, TFasterValue> :
        IFasterLogPagesManager
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
        where TFasterKey : IFasterKey
        where TFasterValue : IFasterValue
    {
        private readonly IFasterLogExtendedOperations _logExtendedOperations;

        public FasterLogPagesManager(IFasterLogExtendedOperations logExtendedOperations)
        {
            ThrowIf.Argument.IsNull(logExtendedOperations);

            _logExtendedOperations = logExtendedOperations;
        }

        public bool TryAddNewPageForUse()
        {
            // With 2 or more pages already waiting for allocation, another page would not help
            // until the log grows into them; with 1 waiting, the count may go to 2.
            if (_logExtendedOperations.PageCountWaitingAllocation > 1)
            {
                return false;
            }

            return _logExtendedOperations.TryIncreaseUsablePageCount();
        }

        public bool TryEvictOldestUsedPage()
        {
            if (!_logExtendedOperations.HasRecordsInMemory)
            {
                return false;
            }

            // More than one page still pending eviction means earlier shrinking has not finished.
            if (_logExtendedOperations.PageCountWaitingEviction > 1)
            {
                return false;
            }

            // A single usable page can't be removed, so the records are flushed and evicted
            // without waiting, and returning true lets the caller's loop try again.
            if (_logExtendedOperations.ConfiguredUsablePageCount == 1)
            {
                _logExtendedOperations.FlushAndEvict(wait: false);

                return true;
            }

            return _logExtendedOperations.TryDecreaseUsablePageCountWhenNotLastPage();
        }
    }
}
