using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.Commits
{
    /// <summary>
    /// The project's commits and how they descend from each other.
    /// </summary>
    internal interface ICommitsProvider
    {
        /// <summary>
        /// The commits in the order they were made.
        /// </summary>
        ConstantList<Commit> GetCommits();

        Commit GetCommit(CommitId commitId);

        /// <summary>
        /// The commits that have the given one as a parent.
        /// </summary>
        ConstantSet<CommitId> GetDirectChildren(CommitId commitId);

        /// <summary>
        /// The commits that descend from the given one, through either parent.
        /// </summary>
        HashSet<CommitId> GetAllDescendants(CommitId commitId);
    }
}
