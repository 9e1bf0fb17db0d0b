/*
 * Removes one point, by index, from a product's view clip reference. It goes through the write
 * access from the base class, looked up by product id. Every run returns success. Its transaction
 * info matches the insert and add point handlers: the same description and Levels mode.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.Handlers.Communication.CallLogging;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.ViewReferences;

#region Command handler

/// <summary>
/// Removes a point from a clip reference by using concurrent repository with rollback on failure.
/// </summary>
/// <seealso cref="ConcurrentRollbackOnFailureProductCommandHandler{TOutput, TInput}" />
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[CallLoggingRepositoryCommandHandler]
sealed class ConcurrentRemovePointFromViewClipReferenceCommandHandler
	: ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, RemovePointFromViewClipReferenceCommand>
{
	#region Constructors

	/// <summary>
	/// Same description and Levels mode as the other clip reference handlers, so edits to a
	/// reference share one kind of transaction.
	/// </summary>
	public ConcurrentRemovePointFromViewClipReferenceCommandHandler(IConcurrentRepository concurrentRepository)
		: base(
			concurrentRepository,
			new TransactionInfo(
				TransactionDescription.ChangingViewClipReference,
				TransactionMode.Levels))
	{
		// The base constructor has already received the repository by the time this check runs.
		Throw.IfNull(concurrentRepository);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Validate the specified command and try to execute.
	/// </summary>
	protected override bool TryExecute(IProduct product, RemovePointFromViewClipReferenceCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
	{
		Throw.IfNull(command);
		Throw.IfNull(product);
		output = default;
		// Set up front because every path through this method succeeds.
		errorMessages = null;

		// The index goes through unchanged; this method does not check whether a reference or a
		// point at that index exists.
		writeAccess.Product(product.Id).ViewClipReference().RemovePoint(command.RemovePointIndex);

		// Any outcome other than true depends on RemovePoint throwing.
		return true;
	}

	#endregion
}

#endregion
