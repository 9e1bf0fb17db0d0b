namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// Why a group of objects ends up without a construction.
/// </summary>
internal enum NoConstructionReason
{
    /// <summary>
    /// The user declined every construction.
    /// </summary>
    Declined,

    /// <summary>
    /// The one aligned construction already holds an instance of the same product.
    /// </summary>
    AlignedConstructionHoldsSameProduct,

    /// <summary>
    /// The current construction already holds an instance of the same product.
    /// </summary>
    CurrentConstructionHoldsSameProduct,

    /// <summary>
    /// The current construction would take the objects only with another shift.
    /// </summary>
    CurrentConstructionNeedsShift,

    /// <summary>
    /// After the shift no construction aligns with the source placement.
    /// </summary>
    NoAlignedConstructionAfterShift,

    /// <summary>
    /// No construction can take the objects.
    /// </summary>
    NoCandidates,

    /// <summary>
    /// The source placement does not tell where the objects go.
    /// </summary>
    PlacementNotSpecified,

    /// <summary>
    /// The construction the objects were bound to is removed.
    /// </summary>
    SourceConstructionRemoved,
}
