namespace Eldeza.Constructions.Commands;

/// <summary>
/// Why the selected instances cannot be the root of a cloned construction tree.
/// </summary>
public enum ConstructionCloneRootRejectionReason
{
    /// <summary>
    /// The destination already has a root construction.
    /// </summary>
    DestinationHasRootConstruction,

    /// <summary>
    /// Several roots are among the copied instances.
    /// </summary>
    SeveralRootsCopied,

    /// <summary>
    /// The destination cannot hold the copied tree.
    /// </summary>
    DestinationCannotHoldTree
}
