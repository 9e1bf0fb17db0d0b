/*
 * Replaces the data of one property in a custom family description. The handler looks up the
 * description by FamilyDescriptionId inside a write transaction on the concurrent repository. It
 * then passes the property id and the new name, category name, clarification and valid value range
 * to UpdatePropertyDescription. The handler is scoped to a matching project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Families
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentUpdatePropertyInCustomOptionCommandHandler : IConcurrentRepositoryCommandHandler<
		EmptyOutput,
		UpdatePropertyInCustomOptionCommand>
	{
		private readonly IConcurrentRepository _concurrentRepository;

		public ConcurrentUpdatePropertyInCustomOptionCommandHandler(IConcurrentRepository concurrentRepository)
		{
			Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));

			_concurrentRepository = concurrentRepository;
		}

		public bool TryHandle(UpdatePropertyInCustomOptionCommand input, out EmptyOutput output)
		{
			// Only the command is null-checked; a null NewPropertyData would throw inside the
			// transaction lambda instead.
			Guard.ThrowIf.Argument.IsNull(input, nameof(input));

			output = default;

			// The transaction is described as the rename handler's is, by its description only.
			_concurrentRepository.TryExecuteTransaction(repositoryWriteAccess =>
			{
				var familyDescriptionId = input.FamilyDescriptionId;

				if (!repositoryWriteAccess.TryGetCustomFamilyDescription(familyDescriptionId,
					    out var customFamilyDescription))
				{
					// A missing description is skipped without error, so no property changes and
					// the caller still receives true.
					return;
				}

				// All four values are passed together, so a caller changing only the name must
				// still resend the current category, clarification and range.
				customFamilyDescription.UpdatePropertyDescription(
					input.PropertyId,
					input.NewPropertyData.Name,
					input.NewPropertyData.CategoryName,
					input.NewPropertyData.Clarification,
					input.NewPropertyData.RangeValidValues);
			}, TransactionDescription.UpdatingPropertyInCustomOption);

			// The handler does not read the transaction's own outcome, so a true result does not
			// show that a property was found and changed.
			return true;
		}
	}
}
