/*
 * Pairs the local commits, wrapped in a provider for lookups, with the set of commit ids known to
 * the server. The menu code reads both to decide what can be renamed or stripped.
 */
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Utils.Commits;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.Collaboration.Visualization;

internal sealed class CommitsCollection
{
	public CommitsCollection( ConstantList<Commit> localCommitsInNaturalOrder, ConstantSet<CommitId> serverCommits )
	{
		// A default, uninitialized list or set is rejected here instead of failing later.
		Guard.ThrowIf.Argument.IsStructNotInitialized( localCommitsInNaturalOrder.IsValid,
			nameof( localCommitsInNaturalOrder ) );
		Guard.ThrowIf.Argument.IsStructNotInitialized( serverCommits.IsValid, nameof( serverCommits ) );
		LocalCommitsProvider = new ConstantCommitsProvider( localCommitsInNaturalOrder );
		ServerCommits = serverCommits;
	}

	public ConstantCommitsProvider LocalCommitsProvider { get; }
	public ConstantSet<CommitId> ServerCommits { get; }
}
