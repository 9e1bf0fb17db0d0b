namespace Eldeza.FasterKV.FasterStorage;

/// <summary>
/// Grows or shrinks a FASTER log's memory by one page per call.
/// </summary>
public interface IFasterLogPagesManager
{
    bool TryAddNewPageForUse();

    bool TryEvictOldestUsedPage();
}
