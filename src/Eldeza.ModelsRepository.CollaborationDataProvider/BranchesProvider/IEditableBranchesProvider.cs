using Eldeza.Collaboration.VCS;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.BranchesProvider
{
    /// <summary>
    /// The project's branches, to which branches are added, renamed and removed.
    /// </summary>
    internal interface IEditableBranchesProvider : IBranchesProvider
    {
        BranchId CreateBranch(string branchName);

        void RenameBranch(BranchId id, string newName);

        void RemoveBranches(IReadOnlyCollection<BranchId> ids);

        /// <summary>
        /// Adds branches made elsewhere, under their own ids, or renames the known ones to the given names.
        /// </summary>
        void PutBranches(IEnumerable<Branch> branches);
    }
}
