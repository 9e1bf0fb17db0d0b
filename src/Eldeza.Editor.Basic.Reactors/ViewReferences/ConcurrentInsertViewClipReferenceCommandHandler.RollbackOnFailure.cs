/*
 * Creates a product's view clip reference and fills it with the command's points. Three checks
 * come first: the product must not already have a clip reference service, must have a view
 * service, and must accept the new family. Each failed check returns false with a resource
 * message, before any points are written. It shares its transaction info with the add and remove
 * point handlers.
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
using Eldeza.Editor.Basic.Reactors.Resources;

namespace Eldeza.Editor.Basic.Reactors.ViewReferences;

#region Command handler

/// <summary>
/// Inserts a clip reference by using concurrent repository with rollback on failure.
/// </summary>
/// <seealso cref="ConcurrentRollbackOnFailureProductCommandHandler{TOutput, TInput}" />
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
[CallLoggingRepositoryCommandHandler]
sealed class ConcurrentInsertViewClipReferenceCommandHandler
	: ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, InsertViewClipReferenceCommand>
{
	#region Constructors

	public ConcurrentInsertViewClipReferenceCommandHandler(IConcurrentRepository concurrentRepository)
		: base(
			concurrentRepository,
			new TransactionInfo(
				TransactionDescription.ChangingViewClipReference,
				TransactionMode.Levels))
	{
		Throw.IfNull(concurrentRepository);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Validate the specified command and try to execute.
	/// </summary>
	protected override bool TryExecute(IProduct product, InsertViewClipReferenceCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
	{
		Throw.IfNull(command);
		Throw.IfNull(product);
		output = default;
		// This null covers the success path; each refusal below replaces it.
		errorMessages = null;

		// An existing clip reference service counts as an existing reference, so a second one is
		// refused.
		if (product.TryGetPredefinedFamily<IViewClipReferenceService>(out _))
		{
			errorMessages = new[] { Strings.OnlyOneClipReferenceAllowed };

			return false;
		}

		// Products without a view service cannot hold a clip reference.
		if (!product.TryGetPredefinedFamily<IViewService>(out _))
		{
			errorMessages = new[] { Strings.ProductDoesNotSupportSettingClipReference };

			return false;
		}

		// The add can still be refused after both checks pass; it reports the same message as the
		// missing view service.
		if (!product.TryAddPredefinedFamily<IViewClipReference>(out var viewClipReference))
		{
			errorMessages = new[] { Strings.ProductDoesNotSupportSettingClipReference };

			return false;
		}

		// The points go in from index 0 of the new reference, in the order the command gives them.
		viewClipReference.EditableFacade().InsertMany(0, command.Points);

		return true;
	}

	#endregion
}

#endregion
