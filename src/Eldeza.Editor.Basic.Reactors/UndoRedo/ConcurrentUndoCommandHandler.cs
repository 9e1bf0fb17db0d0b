/*
 * Handles an undo request by running the connection's undo inside an undo/redo transaction on the
 * shared repository. If the connection reports nothing to undo, the handler leaves the model alone
 * and returns a failed output carrying the resource message. The method's own bool comes from the
 * transaction call.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Basic.Events.UndoRedo;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.Handlers.Communication.CallLogging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.UndoRedo;

#region Command handler

/// <summary>
/// Performs an undo that fails if there is nothing to undo.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[CallLoggingRepositoryCommandHandler]
sealed class ConcurrentUndoCommandHandler
	: IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, RepositoryUndoCommand>
{
	#region Fields

	private readonly IConcurrentRepository _concurrentRepository;

	#endregion

	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentUndoCommandHandler"/> class.
	/// </summary>
	public ConcurrentUndoCommandHandler(IConcurrentRepository concurrentRepository)
	{
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);

		_concurrentRepository = concurrentRepository;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Perform undo if possible.
	/// </summary>
	public bool TryHandle(RepositoryUndoCommand input, out IFallibleCommandOutput<EmptyOutput> output)
	{
		// Starts as success; only the callback can replace it with a failure.
		var outputResult = FallibleCommandOutput.Success();

		// Nothing to undo is reported through output, not through this bool, so a true return can
		// still carry a failed output.
		var success = _concurrentRepository
			.TryExecuteUndoRedoTransaction(
				connection =>
				{
					// CanUndo is checked before Undo is called, so an empty undo history turns
					// into a message rather than a call.
					if (connection.CanUndo)
					{
						connection.Undo();
					}
					else
					{
						outputResult = FallibleCommandOutput.Fail(Strings.NothingToUndo);
					}
				});

		// This runs after the transaction call, so output holds whatever the callback set, or the
		// initial success if it never ran.
		output = outputResult;

		return success;
	}

	#endregion
}

#endregion
