/*
 * Contract for building the context-menu items of one commit, given its identity, branch, name and
 * status plus the full commit collection and branch map.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.VCS;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Collaboration.Visualization
{
	internal interface ICommitContextMenuCommandsProvider
	{
		IReadOnlyList<ContextMenuItem>
			Create(CommitId commitId, BranchId branchId, string branchName, CommitStatus commitStatus, CommitsCollection allCommitsCollection, ConstantDictionary<BranchId, Branch> allBranches);
	}
}
