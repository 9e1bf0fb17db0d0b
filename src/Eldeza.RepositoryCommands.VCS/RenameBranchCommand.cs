/*
 * Pairs a branch id with the name to give it; the handler answers EmptyOutput, so callers learn
 * only whether the rename ran.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.RepositoryCommands.VCS;

/// <summary>
/// Gives the branch with the given id a new name.
/// </summary>
public sealed class RenameBranchCommand : IRepositoryCommand<EmptyOutput>
{
    public RenameBranchCommand(BranchId id, string newName)
    {
        // Both arguments throw on null, in this order, so a null id is reported before a null
        // name.
        ThrowIf.Argument.IsNull(id);
        ThrowIf.Argument.IsNull(newName);

        Id = id;
        NewName = newName;
    }

    public BranchId Id { get; }

    public string NewName { get; }

    public string Name => Strings.RenameBranchCommand;
}
