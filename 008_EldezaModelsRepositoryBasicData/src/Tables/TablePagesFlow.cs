namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Where a split table's next page goes from the one before.
/// </summary>
public enum TablePagesFlow
{
    /// <summary>
    /// Below the page before.
    /// </summary>
    Vertical,

    /// <summary>
    /// Left of the page before.
    /// </summary>
    HorizontalLeft,

    /// <summary>
    /// Right of the page before.
    /// </summary>
    HorizontalRight
}
