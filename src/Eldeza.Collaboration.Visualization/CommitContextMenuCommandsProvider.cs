/*
 * Builds the right-click menu for one commit row. The menu has four items: rename branch, strip,
 * checkout and merge. Each item wraps a command whose enabled check and action are lambdas. The
 * lambdas capture the commit, branch and collections passed to Create and are evaluated only when
 * the menu queries or runs them. Rename and strip first show a modal dialog. They send a command
 * through the repository client only when that dialog returns true. Checkout and merge go to the
 * async executor, which reports failures through the error callback.
 */
using System;
using System.Collections.Generic;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Utils.Commits;
using Eldeza.Collaboration.Visualization.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.VCS;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.ContextMenu;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.StructLinq;

namespace Eldeza.Collaboration.Visualization;

[InstancePerRequest( typeof( IProjectLifetimeTag ) )]
internal sealed class CommitContextMenuCommandsProvider : ICommitContextMenuCommandsProvider
{
	private readonly Action<string> _errorStringAction;
	private readonly IConcurrentRepositoryCommandsClient _commandsClient;
	private readonly IModalWindowService _modalWindowService;
	private readonly IConcurrentCommitCommandsExecutor _commandsExecutor;

	public CommitContextMenuCommandsProvider( IModalWindowService modalWindowService, IConcurrentRepositoryCommandsClient commandsClient,
		IConcurrentCommitCommandsExecutor commandsExecutor, Action<string> errorStringAction )
	{
		Guard.ThrowIf.Argument.IsNull( commandsExecutor, nameof( commandsExecutor ) );
		Guard.ThrowIf.Argument.IsNull( errorStringAction, nameof( errorStringAction ) );
		Guard.ThrowIf.Argument.IsNull( commandsClient, nameof( commandsClient ) );
		Guard.ThrowIf.Argument.IsNull( modalWindowService, nameof( modalWindowService ) );
		_modalWindowService = modalWindowService;
		_commandsClient = commandsClient;
		_errorStringAction = errorStringAction;
		_commandsExecutor = commandsExecutor;
	}

	/// <summary>
	/// Every call builds a new list. The rename check rescans the local commits each time the menu
	/// asks whether it can run.
	/// </summary>
	public IReadOnlyList<ContextMenuItem> Create( CommitId commitId, BranchId? branchId, string branchName,
		CommitStatus commitStatus, CommitsCollection allCommitsCollection,
		ConstantDictionary<BranchId, Branch> allBranches )
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized( allBranches.IsValid, nameof( allBranches ) );
		Guard.ThrowIf.Argument.IsNull( commitId, nameof( commitId ) );
		Guard.ThrowIf.Argument.IsNull( branchName, nameof( branchName ) );
		Guard.ThrowIf.Argument.IsNull( allCommitsCollection, nameof( allCommitsCollection ) );

		return new List<ContextMenuItem>
		{
			new( Strings.RenameBranch,
				new RelayCommand( _ => CanRenameBranch( commitStatus,
					allCommitsCollection.LocalCommitsProvider.GetCommitsInNaturalOrder(),
					allCommitsCollection.ServerCommits, branchId ),
					_ => RenameBranch( branchName, branchId,
						new StructEnumerable<string>( allBranches.AsEnumerable().Select( c => c.Value.BranchName ) ) ) ) ),
			new( Strings.Strip,
				new RelayCommand( _ => CanStrip( commitStatus ), _ => Strip( commitId, allCommitsCollection, allBranches ) ) ),
			new( Strings.Checkout,
				new AsyncRelayCommand( _ => _commandsExecutor.CanCheckout(),
					_ => _commandsExecutor.CheckoutCommitAsync( commitId, _errorStringAction ) ) ),
			new( Strings.Merge,
				new AsyncRelayCommand( _ => true,
					_ => _commandsExecutor.MergeCommitAsync( commitId, _errorStringAction ) ) )
		};
	}

	/// <summary>
	/// Renaming is allowed only for a local commit whose branch has no commit known to the server.
	/// Example: if any local commit on that branch also appears in serverCommits, All returns false
	/// and the item is disabled.
	/// </summary>
	private static bool CanRenameBranch( CommitStatus commitStatus, ConstantList<Commit> allLocalCommits,
		ConstantSet<CommitId> serverCommits, BranchId? id )
	{
		return commitStatus == CommitStatus.Local &&
		       allLocalCommits.All( c => !c.BranchId.Equals( id ) || !serverCommits.Contains( c.Id ) );
	}

	private void RenameBranch( string branchName, BranchId? id, StructEnumerable<string> branchesNames )
	{
		var viewModel = new BranchRenameViewModel( branchName, branchesNames );
		var renameBranchWindow = new BranchRenamingWindow( viewModel );

		// Only an explicit true result from the dialog counts; false or null cancels. With a null
		// branch id the dialog still opens, but nothing is sent.
		if ( _modalWindowService.ShowDialogOnOwner( renameBranchWindow ) == true && id != null )
			_commandsClient.SendCommand( new RenameBranchCommand( id, viewModel.NewName ) );
	}

	private static bool CanStrip( CommitStatus commitStatus )
	{
		return commitStatus == CommitStatus.Local;
	}

	/// <summary>
	/// Lists the commit and its descendants for the user to confirm. Only the chosen commit's id is
	/// sent in StripCommand.
	/// </summary>
	private void Strip( CommitId strippedCommitId, CommitsCollection allCommitsCollection,
		ConstantDictionary<BranchId, Branch> allBranches )
	{
		var descendants = allCommitsCollection.LocalCommitsProvider.GetAllDescendants( strippedCommitId );
		// Descendants are picked out of the natural-order list, so the confirmation shows them in
		// that order rather than in set order.
		var strippedCommitIds = allCommitsCollection.LocalCommitsProvider.GetCommitsInNaturalOrder()
			.Where( c => descendants.Contains( c.Id ) ).Select( c => c.Id );
		var strippedCommitsInfo = ConstantList.CreateBuilder<StrippedCommitInfo>();
		// The stripped commit itself is always the first entry in the list.
		strippedCommitsInfo.Add( CreateCommitInfo( strippedCommitId, allCommitsCollection.LocalCommitsProvider,
			allBranches ) );
		foreach ( var id in strippedCommitIds )
			strippedCommitsInfo.Add( CreateCommitInfo( id, allCommitsCollection.LocalCommitsProvider, allBranches ) );

		var window = new StripConfirmationWindow( new StripConfirmationViewModel( strippedCommitsInfo.MoveToConstant() ) );
		if ( _modalWindowService.ShowDialogOnOwner( window ) == true )
			_commandsClient.SendCommand( new StripCommand( strippedCommitId ) );
	}

	/// <summary>
	/// Pairs a commit's message with the name of its branch, looked up by the commit's branch id in
	/// allBranches.
	/// </summary>
	private static StrippedCommitInfo CreateCommitInfo( CommitId id, ConstantCommitsProvider commitsProvider,
		ConstantDictionary<BranchId, Branch> allBranches )
	{
		Commit commit = commitsProvider.GetCommit( id );
		string branchName = allBranches[ commit.BranchId ].BranchName;
		return new StrippedCommitInfo( commit.Message, branchName );
	}
}
