/*
 * Public view-model contract for a commit list: it exposes the commits and a settable selection,
 * flags for the syncing, server-command and error panes, checkout and push availability, an error
 * message, and push, pull, merge and checkout commands.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace Eldeza.Collaboration.Visualization
{
	public interface IConcurrentCommitsListViewModel
	{
		IReadOnlyCollection<CommitRepresentation> Commits { get; }

		CommitRepresentation SelectedCommit { get; set; }

		bool SyncingPaneIsVisible { get; }

		bool ServerCommandsPaneIsVisible { get; }

		bool ErrorPanelIsVisible { get; set; }

		bool CanCheckout { get; }

		bool CanPushSelectedCommit { get; }

		string ErrorMessage { get; }

		ICommand PushCommand { get; }

		ICommand PushSelectedCommitCommand { get; }

		ICommand PullCommand { get; }

		ICommand MergeCommand { get; }

		ICommand CheckoutCommand { get; }
	} // IConcurrentCommitsListViewModel
}
