namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// Where the shared shift of a copy comes from.
/// </summary>
internal enum CopyShiftOrigin
{
    /// <summary>
    /// The shift the objects were drawn with.
    /// </summary>
    Drawn,

    /// <summary>
    /// Shifted automatically onto the one construction every mapping group aligns with.
    /// </summary>
    AutoShiftToSingleCandidate,

    /// <summary>
    /// Shifted automatically onto the construction current in the destination view.
    /// </summary>
    AutoShiftToCurrentConstruction,

    /// <summary>
    /// Defined by the construction the user chose for a mapping group.
    /// </summary>
    DefinedByUser,
}
