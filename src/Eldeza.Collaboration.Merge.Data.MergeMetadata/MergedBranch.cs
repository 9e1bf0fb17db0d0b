namespace Eldeza.Collaboration.Merge.Data.MergeMetadata;

/// <summary>
/// The branch of a merge an operation comes from.
/// </summary>
public enum MergedBranch
{
    /// <summary>
    /// The branch merged into.
    /// </summary>
    Local,

    /// <summary>
    /// The branch merged in.
    /// </summary>
    Other
}
