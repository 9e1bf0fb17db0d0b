using Eldeza.Collaboration.VCS;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS;

namespace Eldeza.Api.Repository.VCS;

/// <summary>
/// Version control of a repository opened through the API: the plug-in's VCS commands, each
/// answering whether it succeeded. Written from <see cref="ApiRepositoryVcsController" />'s members.
/// </summary>
public interface IApiRepositoryVcsController
{
    /// <summary>Checks the given commit out into the working copy.</summary>
    bool Checkout(CommitId commitId);

    /// <summary>Commits the working copy's changes to the current branch.</summary>
    bool CreateCommit(string commitMessage);

    /// <summary>Commits the working copy's changes to a new branch of the given name.</summary>
    bool CreateCommitInNewBranch(string commitMessage, string newBranchName);

    /// <summary>Pulls the server's commits.</summary>
    bool Pull(out VcsCommandResult output);

    /// <summary>Pushes every local commit to the server.</summary>
    bool PushAll(out VcsCommandResult output);

    /// <summary>Pushes the given commit (and those before it) to the server.</summary>
    bool PushSelectedCommit(CommitId commitId, out VcsCommandResult output);

    /// <summary>Renames a branch.</summary>
    bool RenameBranch(BranchId branchId, string newName);

    /// <summary>Sets the collaboration server and remote project of the repository.</summary>
    bool SetServerConfiguration(bool createNewRemoteProject, string serverUrl, string remoteProjectName);

    /// <summary>Removes the given commit and those after it.</summary>
    bool Strip(CommitId commitId, out IFallibleCommandOutput<EmptyOutput> output);
}
