using Eldeza.DataEnum;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// Where a split table's next page goes from the one before.
/// </summary>
[DataEnum("C6F2B03C-7FDE-4590-A474-E3B5A0A32F06", false)]
public enum TablePagesFlow
{
    /// <summary>
    /// Below the page before.
    /// </summary>
    [DataEnumConstantName(0)] Vertical,

    /// <summary>
    /// Left of the page before.
    /// </summary>
    [DataEnumConstantName(1)] HorizontalLeft,

    /// <summary>
    /// Right of the page before.
    /// </summary>
    [DataEnumConstantName(2)] HorizontalRight
}
