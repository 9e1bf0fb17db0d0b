namespace Eldeza.Cloning.Data;

/// <summary>
/// How an imported object stands in the destination repository.
/// </summary>
public enum ImportConflict
{
    /// <summary>
    /// The object has no copy in the destination: it is new there.
    /// </summary>
    NotExists,

    /// <summary>
    /// The object's copy stands in the destination.
    /// </summary>
    Exists,

    /// <summary>
    /// The object's copy stands in the destination deprecated (deleted).
    /// </summary>
    Deleted,
}
