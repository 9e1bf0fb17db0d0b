namespace Eldeza.CommonValueObjects.Structures;

/// <summary>
/// Where a bounded upward search for a construction ended: found or not, in the tree being copied or in the source's
/// tree.
/// </summary>
public enum ConstructionVerdictKind
{
    /// <summary>
    /// The construction is found in the source product's tree.
    /// </summary>
    FoundInSourceTree,

    /// <summary>
    /// The construction is found in the copied tree.
    /// </summary>
    FoundInCopiedTree,

    /// <summary>
    /// The construction is not found in the copied tree.
    /// </summary>
    NotFoundInCopiedTree,

    /// <summary>
    /// The construction is not found in the source product's tree.
    /// </summary>
    NotFoundInSourceTree,
}
