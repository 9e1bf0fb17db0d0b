/*
 * Inserts one point into a product's view clip reference. The command supplies the index and
 * position, and the write access given by the base class looks up the product by its id. Every run
 * returns success. Its transaction info matches the insert and remove clip reference handlers: the
 * same description and Levels mode.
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
/// Adds a point to a clip reference by using concurrent repository with rollback on failure.
/// </summary>
/// <seealso cref="ConcurrentRollbackOnFailureProductCommandHandler{TOutput, TInput}" />
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[CallLoggingRepositoryCommandHandler]
sealed class ConcurrentAddPointToViewClipReferenceCommandHandler
	: ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, AddPointToViewClipReferenceCommand>
{
	#region Constructors

	/// <summary>
	/// Levels mode and the ChangingViewClipReference description are shared with the insert and
	/// remove clip reference handlers.
	/// </summary>
	public ConcurrentAddPointToViewClipReferenceCommandHandler(IConcurrentRepository concurrentRepository)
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
	protected override bool TryExecute(IProduct product, AddPointToViewClipReferenceCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
	{
		Throw.IfNull(command);
		Throw.IfNull(product);
		output = default;
		// Set up front because every path through this method succeeds.
		errorMessages = null;

		// The index and position go through unchanged; this method does not check that a clip
		// reference exists.
		writeAccess.Product(product.Id).ViewClipReference().InsertPoint(command.InsertPointIndex, command.Position);

		// Any outcome other than true depends on InsertPoint throwing.
		return true;
	}

	#endregion
}

#endregion
