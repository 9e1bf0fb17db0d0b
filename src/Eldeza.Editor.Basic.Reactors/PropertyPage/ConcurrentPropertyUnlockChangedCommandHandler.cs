/*
 * Applies an unlock state to one field across several families in a single write transaction. Each
 * family id in the command is looked up, and the field named by FieldId gets SetUnlock with the
 * command's UnlockState.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyPage;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.PropertyPage;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentPropertyUnlockChangedCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, PropertyUnlockChangedCommand>
{
	private readonly IConcurrentRepository _repository;

	public ConcurrentPropertyUnlockChangedCommandHandler(IConcurrentRepository repository)
	{
		Guard.ThrowIf.Argument.IsNull(repository);

		_repository = repository;
	}

	public bool TryHandle(PropertyUnlockChangedCommand input, out EmptyOutput output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		output = default;

		return _repository.TryExecuteTransaction(connection =>
		{
			// An empty FamilyIds list runs an empty transaction.
			foreach (var familyId in input.FamilyIds)
			{
				// Ids with no family are skipped without error, so the remaining families are
				// still updated.
				if (connection.TryGetFamily(familyId, out var family))
					family.GetProperty(input.FieldId).SetUnlock(input.UnlockState);
			}
		}, TransactionDescription.ChangeInstanceProperty);
	}
}
