/*
 * Makes the set of products referenced by an IFC model aggregating product match the imported
 * component list. The aggregating product holds one IIfcImportedProductReference family per
 * component global id, pairing that id with a product id. These families are read into a map,
 * duplicates are pruned, and missing entries are created together with a new product. The product
 * of each imported component then gets its families and graphics updated through the shared
 * updaters, and its nested instances without IIfcGraphics are removed.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentIfcModelContainedProductsUpdater : IConcurrentIfcModelContainedProductsUpdater
{
	private readonly IConcurrentIfcModelFamiliesUpdater _ifcModelFamiliesUpdater;
	private readonly IConcurrentIfcModelGraphicsUpdater _ifcModelGraphicsUpdater;

	public ConcurrentIfcModelContainedProductsUpdater(
		IConcurrentIfcModelFamiliesUpdater ifcModelFamiliesUpdater,
		IConcurrentIfcModelGraphicsUpdater ifcModelGraphicsUpdater)
	{
		Guard.ThrowIf.Argument.IsNull(ifcModelFamiliesUpdater);
		Guard.ThrowIf.Argument.IsNull(ifcModelGraphicsUpdater);

		_ifcModelFamiliesUpdater = ifcModelFamiliesUpdater;
		_ifcModelGraphicsUpdater = ifcModelGraphicsUpdater;
	}

	/// <summary>
	/// Returns a map from component global id to product, the shape the instance updater in this
	/// document reads. It holds existing products, newly created ones, and also products whose
	/// component is no longer imported.
	/// </summary>
	public Dictionary<IfcGuid, IProduct> UpdateOrCreateProductsByIfcGlobalId(
		RepositoryWriteAccess writeAccess,
		IProduct ifcModelAggregatingProduct,
		ConstantList<IfcComponent> importedComponents,
		IProduct ifcGraphicProduct)
	{
		Guard.ThrowIf.Argument.IsNull(ifcModelAggregatingProduct);
		Guard.ThrowIf.Argument.IsStructNotInitialized(importedComponents.IsValid);
		Guard.ThrowIf.Argument.IsNull(ifcGraphicProduct);

		var containedProducts = RemoveDuplicateProductReferencesAndGetContainedProducts(ifcModelAggregatingProduct, writeAccess);

		UpdateOrCreateContainedProducts(writeAccess, ifcModelAggregatingProduct, importedComponents, containedProducts, ifcGraphicProduct);

		return containedProducts;
	}

	private static Dictionary<IfcGuid, IProduct> RemoveDuplicateProductReferencesAndGetContainedProducts(IProduct ifcModelAggregatingProduct, RepositoryWriteAccess writeAccess)
	{
		var containedProductsByGlobalId = new Dictionary<IfcGuid, IProduct>();

		var duplicatedProductReferences = new List<ProductPredefinedFamily<IIfcImportedProductReference>>();

		foreach (var productReference in ifcModelAggregatingProduct.GetPredefinedFamilies<IIfcImportedProductReference>())
		{
			var facade = productReference.Facade();

			// When two reference families name the same component global id, the first one seen is
			// kept and later ones are collected for removal. The product that a duplicate points
			// at is not touched.
			var referencesExisting = containedProductsByGlobalId.ContainsKey(facade.ImportedComponentIfcGlobalId);
			if (referencesExisting)
			{
				duplicatedProductReferences.Add(productReference);
				continue;
			}

			var product = writeAccess.GetProduct(facade.ProductId, ObjectAccessStrategy.Available);
			containedProductsByGlobalId.Add(facade.ImportedComponentIfcGlobalId, product);
		}

		// Removal waits until the enumeration of the families has ended.
		foreach (var productReference in duplicatedProductReferences) { ifcModelAggregatingProduct.TryRemoveFamily(productReference); }

		return containedProductsByGlobalId;
	}

	private static IProduct CreateProductReferencedByIfcModel(RepositoryWriteAccess writeAccess, IProduct ifcModelAggregatingProduct, IfcGuid referencedProductIfcGlobalId)
	{
		var product = writeAccess.NewProduct();

		// The reference family records both ids, so the scan on the next run finds this product
		// again under the same global id.
		ifcModelAggregatingProduct
			.AddPredefinedFamily<IIfcImportedProductReference>()
			.EditableFacade()
			.SetProperty(c => c.ImportedComponentIfcGlobalId, referencedProductIfcGlobalId)
			.SetProperty(c => c.ProductId, product.Id);

		return product;
	}

	private static void RemoveUserDefinedInstances(IProduct product)
	{
		var instancesToDelete = new List<IProductInstance>();

		foreach (var instance in product.NestedInstances)
		{
			var hasGraphicsFamily = instance.TryGetPredefinedFamily<IIfcGraphics>(out _);
			if (!hasGraphicsFamily)
			{
				instancesToDelete.Add(instance);
			}
		}

		foreach (var instance in instancesToDelete) { product.RemoveProductInstance(instance); }
	}

	private void UpdateOrCreateContainedProducts(RepositoryWriteAccess writeAccess, IProduct ifcModelAggregatingProduct, ConstantList<IfcComponent> importedComponents, Dictionary<IfcGuid, IProduct> ifcModelContainedProducts, IProduct ifcGraphicProduct)
	{
		foreach (var importedComponent in importedComponents)
		{
			var globalId = importedComponent.IfcGlobalId;

			var findResult = ifcModelContainedProducts.TryGetValue(globalId, out var product);
			if (!findResult)
			{
				product = CreateProductReferencedByIfcModel(writeAccess, ifcModelAggregatingProduct, globalId);
				// The product is added to the shared map, so the returned dictionary also covers
				// components created in this run.
				ifcModelContainedProducts.Add(globalId, product);
			}

			_ifcModelFamiliesUpdater.UpdateProductFamilies(product, importedComponent.Families);
			_ifcModelGraphicsUpdater.UpdateProductGraphics(product, importedComponent.GraphicShells, ifcGraphicProduct);

			// This runs after the graphics update, so only instances still lacking an IIfcGraphics
			// family at that point are deleted.
			RemoveUserDefinedInstances(product);
		}
	}
}
