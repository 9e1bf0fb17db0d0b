namespace Eldeza.FasterKV.FasterHeapSizeTracking;

/// <summary>
/// The page counts of a FASTER log, and the operations that grow or shrink its memory a page at a
/// time.
/// </summary>
public interface IFasterLogExtendedOperations
{
    uint ConfiguredUsablePageCount { get; }

    uint PageCountWaitingAllocation { get; }

    uint PageCountWaitingEviction { get; }

    bool HasRecordsInMemory { get; }

    void FlushAndEvict(bool wait);

    bool TryDecreaseUsablePageCountWhenNotLastPage();

    bool TryIncreaseUsablePageCount();
}
