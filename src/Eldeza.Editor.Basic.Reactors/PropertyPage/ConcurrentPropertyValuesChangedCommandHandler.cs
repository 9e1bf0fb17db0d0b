/*
 * Sets one new value on the same field of several families in a single write transaction. For each
 * family id, it first asks the custom setter provider for a setter bound to that family and field.
 * If one exists, the setter receives the value and the write access; otherwise the family's
 * property gets the value untyped. Output is always default, and the returned flag comes from the
 * transaction.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.PropertyPage;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.PropertyPage;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class
	ConcurrentPropertyValuesChangedCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput,
		PropertyValuesChangedCommand>
{
	private readonly IConcurrentRepository _repository;
	private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _customPropertyValueSetterProvider;
	
	public ConcurrentPropertyValuesChangedCommandHandler(IConcurrentRepository repository, IConcurrentCustomPropertyInstanceValueSetterProvider customPropertyValueSetterProvider)
	{
		Guard.ThrowIf.Argument.IsNull(repository);
		Guard.ThrowIf.Argument.IsNull(customPropertyValueSetterProvider);

		_repository = repository;
		_customPropertyValueSetterProvider = customPropertyValueSetterProvider;
	}

	public bool TryHandle(PropertyValuesChangedCommand input, out EmptyOutput output)
	{
		Guard.ThrowIf.Argument.IsNull(input);

		output = default;

		return _repository.TryExecuteTransaction(connection =>
		{
			foreach (var familyId in input.FamilyIds)
			{
				// This pairs the family with the shared FieldId; for example, family A and field F
				// give the key (A, F) for the custom setter lookup.
				var dataField = new InstanceFieldId(familyId, input.FieldId);

				if (_customPropertyValueSetterProvider.TryGetCustomValueSetter(
					    dataField, out var valueSetter))
				{
					// The custom setter gets the transaction's access, so its writes join the same
					// transaction.
					valueSetter.SetValue(input.NewValue, connection);
				}
				else
				{
					// Missing families are skipped without error. A custom setter is still tried
					// for them, because the lookup uses only the id.
					if (connection.TryGetFamily(familyId, out var family))
						family.GetProperty(input.FieldId).SetUntypedValue(input.NewValue);
				}
			}
		}, TransactionDescription.ChangeInstanceProperty);
	}
}
