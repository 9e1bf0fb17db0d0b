/*
 * Contract for asynchronous merge and checkout of a commit, with error text passed to a callback;
 * CanCheckout tells whether checkout is available.
 */
using System;
using System.Threading.Tasks;
using Eldeza.Collaboration.VCS;

namespace Eldeza.Collaboration.Visualization
{
	internal interface IConcurrentCommitCommandsExecutor
	{
		Task MergeCommitAsync(CommitId commitId, Action<string> errorStringAction);
		
		bool CanCheckout();
		
		Task CheckoutCommitAsync(CommitId commitId, Action<string> errorStringAction);
    }
}
