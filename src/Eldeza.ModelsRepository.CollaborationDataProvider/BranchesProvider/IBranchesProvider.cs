/*
 * Read side of the project's branches: lookup of one branch by id and the full list.
 */
using Eldeza.Collaboration.VCS;

namespace Eldeza.ModelsRepository.CollaborationDataProvider.BranchesProvider
{
    /// <summary>
    /// The project's branches.
    /// </summary>
    internal interface IBranchesProvider
    {
        Branch GetBranch(BranchId id);

        IReadOnlyList<Branch> GetAllBranches();
    }
}
