namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// How a cut of a table in a stamp ended.
/// </summary>
internal enum TableInStampCutStatus
{
    /// <summary>
    /// The layout was cut.
    /// </summary>
    Cut,

    /// <summary>
    /// The cut in the measure database succeeded.
    /// </summary>
    Succeeded,

    /// <summary>
    /// The table's data was not ready; the cut is tried again later.
    /// </summary>
    NotReady,

    /// <summary>
    /// The cut failed.
    /// </summary>
    Failed,

    /// <summary>
    /// The cut was cancelled.
    /// </summary>
    Cancelled
}
