/*
 * Contract building the list of commit representations for a given active commit, using the
 * supplied context-menu provider.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.VCS;

namespace Eldeza.Collaboration.Visualization
{
	internal interface IConcurrentCommitsTreeBuilder
	{
		IReadOnlyList<CommitRepresentation> BuildRepresentations(CommitId activeCommitId, ICommitContextMenuCommandsProvider contextMenuCommandsProvider);
	}
}
