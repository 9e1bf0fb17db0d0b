namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// How a group of objects is told which construction to follow.
/// </summary>
internal enum ObjectGroupSelectionKind
{
    /// <summary>
    /// The construction is resolved automatically.
    /// </summary>
    Automatic,

    /// <summary>
    /// The user chose a candidate construction.
    /// </summary>
    Candidate,

    /// <summary>
    /// The user declined every construction.
    /// </summary>
    Declined,
}
