/*
 * Row model for one commit in the history view. It holds the commit's identity, message, branch,
 * transaction count, status and menu items, all fixed at construction. The graph layout members
 * can be changed after construction, so a layout pass can fill them in once the row exists.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.VCS;
using Eldeza.Windows.Input.ContextMenu;

namespace Eldeza.Collaboration.Visualization;

public sealed class CommitRepresentation
{
	public CommitRepresentation( CommitId commitId, BranchId? branchId, string message, string branchName,
		int transactionsCount, bool isCommitExpanded, CommitStatus commitStatus,
		IReadOnlyList<ContextMenuItem> contextMenuItems )
	{
		Guard.ThrowIf.Argument.IsNull( contextMenuItems, nameof( contextMenuItems ) );
		Guard.ThrowIf.Argument.IsNull( branchName, nameof( branchName ) );
		Guard.ThrowIf.Argument.IsNull( commitId, nameof( commitId ) );
		Guard.ThrowIf.Argument.IsNull( message, nameof( message ) );
		CommitId = commitId;
		Message = message;
		TransactionsCount = transactionsCount;
		IsCommitExpanded = isCommitExpanded;
		CommitStatus = commitStatus;
		BranchId = branchId;
		BranchName = branchName;
		ContextMenuItems = contextMenuItems;
	}

	/// <summary>
	/// Settable after construction, unlike the identity values.
	/// </summary>
	public int CommitLinePosition { get; set; }
	public string Message { get; }
	public CommitId CommitId { get; }
	public BranchId? BranchId { get; }
	/// <summary>
	/// An empty, mutable list that callers fill with the branch segments drawn across this row.
	/// </summary>
	public List<BranchSegment> GraphLines { get; } = new();
	public CommitStatus CommitStatus { get; }
	public string BranchName { get; }
	public int TransactionsCount { get; }
	public bool IsCommitExpanded { get; }
	public IReadOnlyList<ContextMenuItem> ContextMenuItems { get; }
	/// <summary>
	/// Starts at -1 and stays there until something assigns it.
	/// </summary>
	public int PreMergeLeafEndPosition { get; set; } = -1;
}
