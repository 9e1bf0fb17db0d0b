/*
 * Public view-model contract for uncommitted changes: the change list, editable commit message and
 * new-branch name, new-branch and amend flags, and commands to create or amend a commit and to
 * undo or redo.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace Eldeza.Collaboration.Visualization
{
	public interface IConcurrentLocalChangesViewModel
	{
		IReadOnlyCollection<TransactionRepresentation> Changes { get; }

		string CommitMessage { get; set; }

		string NewBranchName { get; set; }

		string CommitInCurrentBranchName { get; }
		
		bool IsCreateNewBranch { get; set; }

		bool AmendButtonSelected { get; set; }

		bool CanCommitToCurrentBranch { get; }

		ICommand CreateCommitCommand { get; }

		ICommand AmendCommitCommand { get; }

		ICommand UndoCommand { get; }

		ICommand RedoCommand { get; }

	} //IConcurrentLocalChangesViewModel
}
