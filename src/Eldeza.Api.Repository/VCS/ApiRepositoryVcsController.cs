/*
 * Exposes version-control operations on one IConcurrentRepository through
 * IApiRepositoryVcsController. The constructor builds one handler per operation, and every handler
 * shares that repository. Each public method checks its reference arguments for null, wraps them
 * in a command object, passes it to the matching handler's TryHandle and returns that call's bool.
 * Checkout, CreateCommit, CreateCommitInNewBranch, RenameBranch and SetServerConfiguration discard
 * the handler's output, while Pull, PushAll, PushSelectedCommit and Strip return it through an out
 * parameter. The shown code imposes no order on these calls.
 */
using System.ComponentModel;
using Eldeza.Collaboration.VCS;
using Eldeza.Container;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.VCS;
using Eldeza.RepositoryCommands.VCS.Handlers;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Repository.VCS;

[Localizable(false)]
internal sealed class ApiRepositoryVcsController : IApiRepositoryVcsController
{
	/// <summary>
	/// Each handler is created once per controller and reused for every call of its operation, so
	/// repeated calls share one handler instance.
	/// </summary>
	private readonly ConcurrentCheckoutCommandHandler _checkoutHandler;
	private readonly ConcurrentCreateCommitCommandHandler _commitHandler;
	private readonly ConcurrentCreateCommitInNewBranchCommandHandler _commitInNewBranchHandler;
	private readonly ConcurrentPullCommandHandler _pullHandler;
	private readonly ConcurrentPushAllCommandHandler _pushAllHandler;
	private readonly ConcurrentPushSelectedCommitCommandHandler _pushSelectedCommitHandler;
	private readonly ConcurrentSetServerConfigurationCommandHandler _setServerConfigurationHandler;
	private readonly ConcurrentRenameBranchCommandHandler _renameBranchHandler;
	private readonly ConcurrentStripCommandHandler _stripHandler;

	public ApiRepositoryVcsController(IConcurrentRepository repository)
	{
		// The check runs before any handler is built, so a null repository fails when the
		// controller is constructed rather than on a later operation.
		Guard.ThrowIf.Argument.IsNull(repository);

		_checkoutHandler = new(repository);
		_commitHandler = new(repository);
		_commitInNewBranchHandler = new(repository);
		_pullHandler = new(repository);
		_pushAllHandler = new(repository);
		_pushSelectedCommitHandler = new(repository);
		_setServerConfigurationHandler = new(repository);
		_renameBranchHandler = new(repository);
		_stripHandler = new(repository);
	}


	#region Implementation of IApiRepositoryVcsController

	public bool Checkout(CommitId commitId)
	{
		Guard.ThrowIf.Argument.IsNull(commitId);

		CheckoutCommand command = new(commitId);

		// The handler's output is thrown away, so callers see only whether the checkout succeeded,
		// not why it failed.
		return _checkoutHandler.TryHandle(command, out _);
	}


	public bool CreateCommit(string commitMessage)
	{
		Guard.ThrowIf.Argument.IsNull(commitMessage);

		CreateCommitCommand command = new(commitMessage);

		return _commitHandler.TryHandle(command, out _);
	}


	public bool CreateCommitInNewBranch(string commitMessage, string newBranchName)
	{
		Guard.ThrowIf.Argument.IsNull(newBranchName);
		// The branch name is checked first, so when both arguments are null the failure concerns
		// newBranchName.
		Guard.ThrowIf.Argument.IsNull(commitMessage);

		CreateCommitInNewBranchCommand command = new(commitMessage, newBranchName);

		return _commitInNewBranchHandler.TryHandle(command, out _);
	}


	public bool Pull(out VcsCommandResult output)
	{
		PullCommand command = new();

		// The command takes no arguments, and the handler's result reaches the caller unchanged,
		// whether the call succeeds or fails.
		return _pullHandler.TryHandle(command, out output);
	}


	public bool PushAll(out VcsCommandResult output)
	{
		PushAllCommand command = new();

		return _pushAllHandler.TryHandle(command, out output);
	}


	public bool PushSelectedCommit(CommitId commitId, out VcsCommandResult output)
	{
		Guard.ThrowIf.Argument.IsNull(commitId);

		PushSelectedCommitCommand command = new(commitId);

		return _pushSelectedCommitHandler.TryHandle(command, out output);
	}


	public bool RenameBranch(BranchId branchId, string newName)
	{
		Guard.ThrowIf.Argument.IsNull(branchId);
		Guard.ThrowIf.Argument.IsNull(newName);

		RenameBranchCommand command = new(branchId, newName);

		return _renameBranchHandler.TryHandle(command, out _);
	}


	public bool SetServerConfiguration(bool createNewRemoteProject, string serverUrl, string remoteProjectName)
	{
		Guard.ThrowIf.Argument.IsNull(remoteProjectName);
		// Only the two strings are checked, because createNewRemoteProject is a bool and cannot be
		// null.
		Guard.ThrowIf.Argument.IsNull(serverUrl);
			
		// All three values are bundled into one CollaborationProjectConfiguration, which is the
		// only thing the command carries.
		SetServerConfigurationCommand command = new(new CollaborationProjectConfiguration(createNewRemoteProject, serverUrl, remoteProjectName));

		return _setServerConfigurationHandler.TryHandle(command, out _);
	}

	public bool Strip(CommitId commitId, out IFallibleCommandOutput<EmptyOutput> output)
	{
		Guard.ThrowIf.Argument.IsNull(commitId);

		StripCommand command = new(commitId);

		// This output has the type IFallibleCommandOutput<EmptyOutput> rather than the
		// VcsCommandResult used by Pull and the push methods.
		return _stripHandler.TryHandle(command, out output);
	}
	#endregion
}
