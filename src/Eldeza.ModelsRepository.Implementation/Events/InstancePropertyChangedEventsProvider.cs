/*
 * Keeps a map of which instance properties depend on which others. For each property change, it
 * emits change descriptions for the properties that depend on it. The map is filled, when the
 * provider is created, from every stored field whose value carries dependencies. Each value-change
 * event passing through ProcessChange then keeps it in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.DataProviderAccess;
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ModelsRepository.Implementation.Events;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class InstancePropertyChangedEventsProvider : IAdditionalModelEventsProvider
{
	public InstancePropertyChangedEventsProvider(
		IConcurrentRepositoryDataSchema dataSchema,
		IDataProviderReadAccess readAccess)
	{
		ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
		ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));
		_dataSchema = dataSchema;
		_readAccess = readAccess;
		// Runs in the constructor so the map is complete before the first ProcessChange call.
		FillInitialData();
	}

	#region IAdditionalModelEventsProvider Members

	public IEnumerable<ModelChangeDescription> ProcessChange(ModelChangeDescription description)
	{
		ThrowIf.Argument.IsNull(description, nameof(description));
		var eventArgs = description.EventArgs;
		if (eventArgs is not InstancePropertyChangedEventArgs propertyChangedEventArgs)
		{
			return ImmutableArray<ModelChangeDescription>.Empty;
		}

		// ProcessChange has no yield, so this map update runs at call time, before dependents are
		// looked up.
		if (eventArgs is InstancePropertyValueChangedEventArgs valueChangedEventArgs)
		{
			UpdateDependenciesMap(valueChangedEventArgs);
		}

		if (_dependenciesMap.HasDependentProperties(propertyChangedEventArgs.FieldId) is false)
		{
			return Array.Empty<ModelChangeDescription>();
		}

		// Only this query is deferred and reads _readAccess when the caller enumerates it. It
		// leaves out the changed field itself and any id whose family is not an object according
		// to _readAccess. Each result takes the schema type of its top object.
		return
			_dependenciesMap.GetAllTransitiveDependencies(propertyChangedEventArgs.FieldId)
				.Where(id => id.Equals(propertyChangedEventArgs.FieldId) is false && _readAccess.IsObject(id.FamilyId.AsUntyped()))
				.Select(id => new ModelChangeDescription(new InstancePropertyChangedEventArgs(id), _dataSchema.GetData(_readAccess.GetDataTypeId(new InstanceId(id.FamilyId.TopObjectId))).ImplType));
	}

	#endregion

	private void UpdateDependenciesMap(InstancePropertyValueChangedEventArgs valueChangedEventArgs)
	{
		// Old dependencies are removed before new ones are added. With old value {A, B} and new
		// value {B, C}, A and B are removed, then B and C are set.
		if (valueChangedEventArgs.WasDefined && valueChangedEventArgs.GetOldValue() is IValueWithDependencies oldDependencies)
		{
			foreach (var dependency in oldDependencies.Dependencies)
			{
				if (_dependenciesMap.RemovePropertyDependency(valueChangedEventArgs.FieldId, dependency) is false)
				{
					// A missing entry means the map no longer matches the stored values, so this
					// throws.
					throw new InvalidOperationException($"Value {valueChangedEventArgs.FieldId} didn't depend on {dependency}");
				}
			}
		}

		if (valueChangedEventArgs.Defined && valueChangedEventArgs.GetNewValue() is IValueWithDependencies dependencies)
		{
			foreach (var dependency in dependencies.Dependencies)
			{
				_dependenciesMap.SetPropertyDependent(valueChangedEventArgs.FieldId, dependency);
			}
		}
	}

	private void FillInitialData()
	{
		foreach (var modelId in _readAccess.GetModelsIds())
		{
			foreach (var fieldValue in _readAccess.GetFieldsOfType<IValueWithDependencies>(modelId.ModelId))
			{
				AddAllDependenciesToMap(fieldValue.DataField.GetTypedValue().Dependencies, fieldValue.FieldId);
			}
		}
	}

	private void AddAllDependenciesToMap(ReadOnlyList<InstanceFieldId> dependencies, InstanceFieldId fieldId)
	{
		foreach (var dependency in dependencies)
		{
			_dependenciesMap.SetPropertyDependent(fieldId, dependency);
		}
	}

	private readonly IConcurrentRepositoryDataSchema _dataSchema;
	private readonly IDataProviderReadAccess _readAccess;
	private readonly PropertyDependenciesMap _dependenciesMap = new();
}
