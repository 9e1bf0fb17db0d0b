/*
 * Writes imported IFC family data onto products and product instances, matching families by facade
 * id. For products, families absent from the import are removed first. The remaining ones are then
 * found or added, and each imported property gets its value and lock state, with a value equal to
 * its type's default stored as null. For instances, the families must already exist and are
 * neither added nor removed, and values are written exactly as imported.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentIfcModelFamiliesUpdater : IConcurrentIfcModelFamiliesUpdater
{
	private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;

	public ConcurrentIfcModelFamiliesUpdater(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
	{
		Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);

		_typeDefinitionSchema = typeDefinitionSchema;
	}

	public void UpdateProductFamilies(IProduct productToUpdate, ConstantList<IfcComponentFamily> componentFamilies)
	{
		Guard.ThrowIf.Argument.IsNull(productToUpdate);
		Guard.ThrowIf.Argument.IsStructNotInitialized(componentFamilies.IsValid);

		RemoveObsoleteProductFamilies(productToUpdate, componentFamilies);

		UpdateActiveProductFamilies(productToUpdate, componentFamilies);
	}

	public void UpdateProductInstanceFamilies(IProductInstance productInstanceToUpdate, ConstantList<IfcComponentInstanceFamily> instanceFamilies)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceToUpdate);
		Guard.ThrowIf.Argument.IsStructNotInitialized(instanceFamilies.IsValid);


		foreach (var family in instanceFamilies)
		{
			// Throws when the instance has no family with the imported facade id.
			var instanceFamily = GetFamilyOrThrow(productInstanceToUpdate, family);

			foreach (var ifcProperty in family.Properties)
			{
				WriteInstanceProperty(instanceFamily, ifcProperty);
			}
		}
	}

	private void UpdateActiveProductFamilies(IProduct productToUpdate, ConstantList<IfcComponentFamily> activeFamilies)
	{
		foreach (var componentFamily in activeFamilies)
		{
			var family = GetOrAddFamily(productToUpdate, componentFamily);

			//Update state
			foreach (var property in componentFamily.Properties) { WriteProductProperty(family, property); }
		}
	}

	private void WriteProductProperty(IFamily family, IfcProperty property)
	{
		var propertyInstance = family.GetProperty(property.PropertyId);

		// Example: if a property's type default is 0 and the import carries 0, null is written.
		// Any other value, including null, is written as it is.
		var value = IsTypeDefaultValue(propertyInstance.PropertyDescription.ValueTypeDefinitionId, property.Value) ? null : property.Value;

		PropertyInstanceWriter.SetPropertyValue(propertyInstance, value);
		PropertyInstanceWriter.SetPropertyLockState(propertyInstance, property.IsUnlocked);
	}

	private bool IsTypeDefaultValue(TypeDefinitionId typeDefinitionId, object? value)
	{
		if (value == null)
		{
			return false;
		}

		var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeDefinitionId);

		// object.Equals relies on the values' own Equals, so boxed numbers of the same type and
		// value match, while equal numbers of different types do not.
		return Equals(typeDefinition.GetDefaultValue(), value);
	}

	private static void WriteInstanceProperty(IFamily family, IfcProperty property)
	{
		var propertyInstance = family.GetProperty(property.PropertyId);

		PropertyInstanceWriter.SetPropertyValue(propertyInstance, property.Value);
		PropertyInstanceWriter.SetPropertyLockState(propertyInstance, property.IsUnlocked);
	}

	private static IFamily GetOrAddFamily(IProduct product, IfcComponentFamily ifcFamily)
	{
		// If the product has several families with this facade id, only the first one is updated.
		// Two imported families sharing a facade id both write into that first family, and the
		// later one overwrites any properties they share.
		var currentFamily = product.FirstOrDefaultFamily(ifcFamily.FacadeId);
		if (currentFamily.HasValue)
		{
			return currentFamily.Value.AsRepositoryObject();
		}

		var addResult = product.TryAddFamily(ifcFamily.FamilyDescription, out var newFamily);
		// Adding must succeed; a failure raises an invariant error instead of returning null.
		Guard.ThrowIf.Invariant.Failed(addResult, "Add new family");

		return newFamily.AsRepositoryObject();
	}

	private static IFamily GetFamilyOrThrow(IProductInstance productInstance, IfcComponentInstanceFamily ifcFamily)
	{
		var productFamily = productInstance.FirstOrDefaultFamily(ifcFamily.FacadeId);
		var family = productFamily?.AsRepositoryObject();

		Guard.ThrowIf.Variable.IsNull(family);
		return family;
	}

	private static void RemoveObsoleteProductFamilies(IProduct productToUpdate, ConstantList<IfcComponentFamily> activeFamilies)
	{
		var activeFamilyFacadeIds = activeFamilies.ToHashSet(ifcFamily => ifcFamily.FacadeId);

		// ToList builds the obsolete list before removal starts, so Families is not enumerated
		// while it changes.
		var obsoleteFamilies = productToUpdate.Families.Where(family => !activeFamilyFacadeIds.Contains(family.FamilyDescription.FacadeId)).ToList();

		foreach (var family in obsoleteFamilies)
		{
			productToUpdate.TryRemoveFamily(family);
		}
	}
}
