/*
 * Clears one field's instance value on several families inside a single repository transaction,
 * passing each family that resolves to the injected clearing service. TryHandle returns the
 * transaction's success flag and leaves its output at default.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Services;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.PropertyChanging;

/// <summary>
/// Scoped to the project lifetime, so the repository and service it gets belong to that project.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClearInstanceValueCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput,
	ClearInstanceValueCommand>
{
	private readonly IConcurrentRepository _concurrentRepository;
	private readonly IConcurrentClearPropertyInstanceValueService _clearPropertyInstanceValueService;

	public ConcurrentClearInstanceValueCommandHandler(IConcurrentRepository concurrentRepository,
		IConcurrentClearPropertyInstanceValueService clearPropertyInstanceValueService)
	{
		// Null dependencies fail here at construction rather than later inside a transaction.
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);
		Guard.ThrowIf.Argument.IsNull(clearPropertyInstanceValueService);

		_concurrentRepository = concurrentRepository;
		_clearPropertyInstanceValueService = clearPropertyInstanceValueService;
	}

	public bool TryHandle(ClearInstanceValueCommand input, out EmptyOutput output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		// EmptyOutput carries nothing, so default is the result whether or not the transaction
		// succeeds.
		output = default;

		// Every family is cleared in one transaction; ids that don't resolve are skipped silently.
		return _concurrentRepository.TryExecuteTransaction(access =>
		{
			// One field id applies to every family in the command.
			var fieldId = input.FieldId;

			foreach (var familyId in input.FamilyIds)
			{
				if (access.TryGetFamily(familyId, out var family))
				{
					// The service decides what clearing means for this family and field.
					_clearPropertyInstanceValueService.ClearPropertyInstanceValue(family, fieldId);
				}
			}
		}, TransactionDescription.ChangeInstanceProperty);
	}
}
