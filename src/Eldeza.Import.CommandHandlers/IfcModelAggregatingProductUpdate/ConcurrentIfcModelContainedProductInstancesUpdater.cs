/*
 * Reconciles the product instances nested in an IFC model aggregating product with a freshly
 * imported list of component instances, keyed by IFC global id. The public method runs four steps
 * in a fixed order over one shared dictionary. It prunes nested instances without a usable global
 * id, drops those no longer imported or pointing at a different product, creates instances for
 * imported ids still missing, and then pushes families and graphics. Each step changes both the
 * aggregating product and that dictionary, and the last step relies on the first three having made
 * its keys equal to the imported ids.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentIfcModelContainedProductInstancesUpdater : IConcurrentIfcModelContainedProductInstancesUpdater
{
	private readonly IConcurrentIfcModelFamiliesUpdater _ifcModelFamiliesUpdater;
	private readonly IConcurrentIfcModelGraphicsUpdater _ifcModelGraphicsUpdater;

	public ConcurrentIfcModelContainedProductInstancesUpdater(IConcurrentIfcModelFamiliesUpdater ifcModelFamiliesUpdater, IConcurrentIfcModelGraphicsUpdater ifcModelGraphicsUpdater)
	{
		Guard.ThrowIf.Argument.IsNull(ifcModelFamiliesUpdater);
		Guard.ThrowIf.Argument.IsNull(ifcModelGraphicsUpdater);

		_ifcModelFamiliesUpdater = ifcModelFamiliesUpdater;
		_ifcModelGraphicsUpdater = ifcModelGraphicsUpdater;
	}

	/// <summary>
	/// Returns the surviving and newly created instances, keyed by IFC instance global id. The
	/// IfcComponentGlobalId of every imported instance must be a key of
	/// ifcModelContainedProductsByGlobalId, because later steps index that map with no fallback.
	/// </summary>
	public Dictionary<IfcGuid, IProductInstance> UpdateOrCreateProductInstancesByIfcGlobalId(
		IProduct ifcModelAggregatingProduct,
		ConstantList<IfcComponentInstance> importedComponentInstances,
		ReadOnlyDictionary<IfcGuid, IProduct> ifcModelContainedProductsByGlobalId)
	{
		Guard.ThrowIf.Argument.IsNull(ifcModelAggregatingProduct);
		Guard.ThrowIf.Argument.IsStructNotInitialized(importedComponentInstances.IsValid);
		Guard.ThrowIf.Argument.IsStructNotInitialized(ifcModelContainedProductsByGlobalId.IsValid);

		var importedComponentInstancesByGlobalId = importedComponentInstances.ToDictionary(i => i.IfcGlobalId, i => i);

		var existingProductInstancesByGlobalId = RemoveUserDefinedOrDuplicateInstancesAndGetRemaining(ifcModelAggregatingProduct);

		RemoveObsoleteInstances(ifcModelAggregatingProduct, existingProductInstancesByGlobalId, ifcModelContainedProductsByGlobalId, importedComponentInstancesByGlobalId);

		// This must run after removal, because an instance whose product changed is dropped from
		// the dictionary there and rebuilt here. Example: id G sat on product P1, but the import
		// maps G to a component that resolves to P2. G is removed as obsolete and then recreated
		// on P2.
		CreateMissingInstances(ifcModelAggregatingProduct, existingProductInstancesByGlobalId, ifcModelContainedProductsByGlobalId, importedComponentInstancesByGlobalId);

		UpdateProductInstancesProperties(existingProductInstancesByGlobalId, importedComponentInstancesByGlobalId, ifcModelContainedProductsByGlobalId);

		return existingProductInstancesByGlobalId;
	}

	private static Dictionary<IfcGuid, IProductInstance> RemoveUserDefinedOrDuplicateInstancesAndGetRemaining(IProduct ifcModelAggregatingProduct)
	{
		var existingProductInstancesByGlobalId = new Dictionary<IfcGuid, IProductInstance>();
		var userDefinedInstances = new List<IProductInstance>();

		foreach (var instance in ifcModelAggregatingProduct.NestedInstances)
		{
			// Instances whose product carries IConstruction families are skipped. They stay nested
			// but are left out of the returned map, so the later steps never touch them.
			var instanceContainsConstruction = instance.Product.ContainsPredefinedFamilies<IConstruction>();
			if (instanceContainsConstruction)
			{
				continue;
			}

			var searchResult = instance.TryGetPredefinedFamily<IIfcGlobalId>(out var globalIdFamily);
			if (!searchResult)
			{
				userDefinedInstances.Add(instance);
				continue;
			}

			var ifcGlobalId = globalIdFamily.Facade().IfcGlobalId;

			// The first instance seen for a global id wins. Later instances with the same id are
			// treated like user-defined ones and removed.
			var addResult = existingProductInstancesByGlobalId.TryAdd(ifcGlobalId, instance);
			if (!addResult)
			{
				userDefinedInstances.Add(instance);
			}
		}

		// Removal waits until the enumeration of NestedInstances has finished, so that collection
		// is not changed mid-loop.
		foreach (var instance in userDefinedInstances)
		{
			ifcModelAggregatingProduct.RemoveProductInstance(instance);
		}

		return existingProductInstancesByGlobalId;
	}

	private static void RemoveObsoleteInstances(
		IProduct ifcModelAggregatingProduct,
		Dictionary<IfcGuid, IProductInstance> existingProductInstancesByGlobalId,
		ReadOnlyDictionary<IfcGuid, IProduct> ifcModelContainedProductsByGlobalId,
		ReadOnlyDictionary<IfcGuid, IfcComponentInstance> importedComponentInstancesByGlobalId)
	{
		var ifcGuidsToRemove = new List<IfcGuid>();

		foreach (var (ifcGlobalId, instance) in existingProductInstancesByGlobalId)
		{
			var instanceIsObsolete = IsImportedInstanceObsolete(instance, ifcGlobalId, ifcModelContainedProductsByGlobalId, importedComponentInstancesByGlobalId);
			if (!instanceIsObsolete)
			{
				continue;
			}

			ifcGuidsToRemove.Add(ifcGlobalId);
		}

		foreach (var ifcGuid in ifcGuidsToRemove)
		{
			var removeResult = existingProductInstancesByGlobalId.Remove(ifcGuid, out var removedInstance);
			if (removeResult)
			{
				ifcModelAggregatingProduct.RemoveProductInstance(removedInstance);
			}
		}
	}

	/// <summary>
	/// An instance is obsolete when its id is absent from the import. It is also obsolete when the
	/// component of the imported instance resolves to a product whose Id differs from that of the
	/// instance's product.
	/// </summary>
	private static bool IsImportedInstanceObsolete(
		IProductInstance instance,
		IfcGuid instanceIfcGlobalId,
		ReadOnlyDictionary<IfcGuid, IProduct> ifcModelContainedProductsByGlobalId,
		ReadOnlyDictionary<IfcGuid, IfcComponentInstance> importedComponentInstancesByGlobalId)
	{
		var searchResult = importedComponentInstancesByGlobalId.TryGetValue(instanceIfcGlobalId, out var importedInstance);
		if (!searchResult)
		{
			return true;
		}

		var importedInstanceProduct = ifcModelContainedProductsByGlobalId[importedInstance.IfcComponentGlobalId];
		return !importedInstanceProduct.Id.Equals(instance.Product.Id);
	}

	private static void CreateMissingInstances(
		IProduct ifcModelAggregatingProduct,
		Dictionary<IfcGuid, IProductInstance> existingProductInstancesByGlobalId,
		ReadOnlyDictionary<IfcGuid, IProduct> containedProductsByGlobalId,
		ReadOnlyDictionary<IfcGuid, IfcComponentInstance> importedComponentInstancesByGlobalId)
	{
		foreach (var (ifcGlobalId, importedInstance) in importedComponentInstancesByGlobalId)
		{
			var instanceWithIfcGlobalIdExists = existingProductInstancesByGlobalId.ContainsKey(ifcGlobalId);
			if (instanceWithIfcGlobalIdExists)
			{
				continue;
			}

			var product = containedProductsByGlobalId[importedInstance.IfcComponentGlobalId];

			var instance = ifcModelAggregatingProduct.NewProductInstance(product);
			existingProductInstancesByGlobalId.Add(ifcGlobalId, instance);
		}
	}

	private void UpdateProductInstancesProperties(
		ReadOnlyDictionary<IfcGuid, IProductInstance> existingProductInstancesByGlobalId,
		ReadOnlyDictionary<IfcGuid, IfcComponentInstance> importedComponentInstancesByGlobalId,
		ReadOnlyDictionary<IfcGuid, IProduct> containedProductsByGlobalId)
	{
		var productInstancesWithGraphics = ConstantList.CreateBuilder<IfcProductInstanceGraphics>(existingProductInstancesByGlobalId.Count);

		foreach (var (importedInstanceIfcGlobalId, productInstance) in existingProductInstancesByGlobalId)
		{
			// This indexer cannot miss: the earlier steps left exactly the imported ids as keys.
			var importedInstance = importedComponentInstancesByGlobalId[importedInstanceIfcGlobalId];

			_ifcModelFamiliesUpdater.UpdateProductInstanceFamilies(productInstance, importedInstance.Families);

			productInstancesWithGraphics.Add(new IfcProductInstanceGraphics(productInstance, containedProductsByGlobalId[importedInstance.IfcComponentGlobalId], importedInstance.GraphicShells));
		}

		// All graphics are handed over in a single call, after the families of every instance have
		// been written.
		_ifcModelGraphicsUpdater.UpdateProductInstancesGraphics(productInstancesWithGraphics.MoveToConstant());
	}
}
