/*
 * Contract that builds a CommitRepresentation from one commit's fields and display state, also
 * receiving the full commit collection, branch map and a context-menu provider whose Create takes
 * that same context.
 */
using Eldeza.Collaboration.VCS;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Collaboration.Visualization
{
	internal interface IConcurrentCommitRepresentationCreator
	{
		CommitRepresentation Create
		(
			CommitId           commitId,
			BranchId           branchId,
			string             message,
			string             branchName,
			int                transactionsCount,
			bool               isCommitExpanded,
			CommitStatus       commitStatus,
			CommitsCollection  allCommitsCollection,
			ConstantDictionary<BranchId, Branch> allBranches,
			ICommitContextMenuCommandsProvider contextMenuCommandsProvider);
	}
}
