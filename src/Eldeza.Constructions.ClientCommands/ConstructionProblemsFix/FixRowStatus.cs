namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

/// <summary>
/// State of the fix of a row of the construction problems fix windows.
/// </summary>
public enum FixRowStatus
{
    /// <summary>
    /// The row offers no choice: its problem cannot be fixed.
    /// </summary>
    CannotBeFixed,

    /// <summary>
    /// The row's selected option does not fix its problem.
    /// </summary>
    NotChosen,

    /// <summary>
    /// The row's selected option fixes its problem.
    /// </summary>
    WillBeFixed,
}
