namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// What happens to the objects of a row of the object groups list.
/// </summary>
public enum GroupRowStatus
{
    /// <summary>
    /// The objects go onto a construction.
    /// </summary>
    OnConstruction,

    /// <summary>
    /// The objects go onto the construction the user chose.
    /// </summary>
    ChosenByUser,

    /// <summary>
    /// The objects are not copied.
    /// </summary>
    NotCopied,

    /// <summary>
    /// The objects lose their construction binding.
    /// </summary>
    LosesBinding,

    /// <summary>
    /// None of the group's objects is copied, so there is nothing to decide.
    /// </summary>
    NothingToCopy,

    /// <summary>
    /// Several constructions align, so none is taken without the user.
    /// </summary>
    Ambiguous,

    /// <summary>
    /// No construction was found for the objects.
    /// </summary>
    NotFound,
}
