using Eldeza.Constructions.Commands;

namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// The model that holds object group choices and applies a decision made on one of them to all.
/// </summary>
internal interface IObjectGroupChoicesOwner
{
    /// <summary>
    /// Applies the selection made on <paramref name="choice"/>: <paramref name="candidate"/> is the chosen
    /// construction for <see cref="ObjectGroupSelectionKind.Candidate"/>, otherwise <c>null</c>.
    /// </summary>
    void Apply(ObjectGroupChoice choice, ObjectGroupSelectionKind selection, ConstructionCandidate? candidate);
}
