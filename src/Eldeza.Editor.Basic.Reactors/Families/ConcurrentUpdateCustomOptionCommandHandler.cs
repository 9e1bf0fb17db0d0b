/*
 * Renames a custom family description in the concurrent repository. It finds the description by
 * the command's FamilyCacheId inside a write transaction and assigns the new option name. One
 * handler instance serves each matching project lifetime scope.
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
	internal sealed class ConcurrentUpdateCustomOptionCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput,
		UpdateCustomOptionInfoCommand>
	{
		private readonly IConcurrentRepository _concurrentRepository;

		public ConcurrentUpdateCustomOptionCommandHandler(IConcurrentRepository concurrentRepository)
		{
			Guard.ThrowIf.Argument.IsNull(concurrentRepository, nameof(concurrentRepository));

			_concurrentRepository = concurrentRepository;
		}

		public bool TryHandle(UpdateCustomOptionInfoCommand input, out EmptyOutput output)
		{
			Guard.ThrowIf.Argument.IsNull(input, nameof(input));

			// The output carries no data, so it is set to default before the transaction runs and
			// is unaffected by its outcome.
			output = default;

			_concurrentRepository.TryExecuteTransaction(repositoryWriteAccess =>
			{
				var familyDescriptionId = input.FamilyCacheId;

				if (!repositoryWriteAccess.TryGetCustomFamilyDescription(familyDescriptionId,
					    out var customFamilyDescription))
				{
					// An unknown id ends the lambda without changes, and the handler still reports
					// true.
					return;
				}

				customFamilyDescription.Name = input.NewOptionName;
			}, TransactionDescription.UpdatingCustomOption);

			// The value returned by TryExecuteTransaction is not inspected; true is returned once
			// the call completes.
			return true;
		}
	}
}
