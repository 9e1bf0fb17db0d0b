/*
 * Writes IFC shell geometry into the repository as nested graphic instances, each tagged with an
 * IfcShellIndex. For a product, the graphic product is chosen first. Instances that no longer fit
 * are then removed, and a graphic instance is found or created for each active shell before its
 * mesh, color and transformation are written. For product instances, each shell index is read from
 * the owning product's graphic instances, cached per product id for the length of one call. All
 * writes go through PropertyInstanceWriter, which uses the three field ids resolved once in the
 * constructor.
 */
using System.Linq.Expressions;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.IfcStructureBuilding;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Import.CommandHandlers.IfcModelAggregatingProductUpdate;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentIfcModelGraphicsUpdater : IConcurrentIfcModelGraphicsUpdater
{
	private readonly DataValueFieldId _meshId;
	private readonly DataValueFieldId _colorId;
	private readonly DataValueFieldId _transformationId;

	public ConcurrentIfcModelGraphicsUpdater(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
	{
		Guard.ThrowIf.Argument.IsNull(fieldIdProvider);

		// The field ids are resolved from the facade member expressions once, so WriteGraphicShell
		// can look up properties by id for every instance.
		_meshId = fieldIdProvider.FromPredefinedFacade<IStaticGraphicCompressible, CompressedMesh>(graphics => graphics.CompressedMesh);
		_colorId = fieldIdProvider.FromPredefinedFacade<IStaticGraphicCompressible, Color>(graphics => graphics.Color);
		_transformationId = fieldIdProvider.FromPredefinedFacade<ISpaceGraphicModel, TransformationMatrix>(model => model.Transformation);
	}

	public void UpdateProductGraphics(IProduct productToUpdate, IfcGraphicShells componentGraphicShells, IProduct ifcGraphicProduct)
	{
		Guard.ThrowIf.Argument.IsNull(productToUpdate);
		Guard.ThrowIf.Argument.IsNull(componentGraphicShells);
		Guard.ThrowIf.Argument.IsNull(ifcGraphicProduct);

		// The first nested instance carrying IIfcGraphics decides the graphic product, so
		// instances of any other product are treated as obsolete below.
		IProduct graphicProduct = GetIfcGraphicProduct(productToUpdate, ifcGraphicProduct);
		// Removal must come first because it drops repeated shell indices, and
		// GetGraphicInstancesByShellIndex uses Dictionary.Add, which throws on a repeated key. For
		// example, with three active shells and instances at indices 0, 1, 1 and 4, the second 1
		// and the 4 are removed, 0 and 1 are rewritten and 2 is created.
		RemoveObsoleteGraphicInstances(productToUpdate, graphicProduct, componentGraphicShells);
		UpdateActiveGraphicInstances(productToUpdate, graphicProduct, componentGraphicShells);
	}

	public void UpdateProductInstancesGraphics(
		Prisarix.Collections.WriteProtected.Constant.List.ConstantList<IfcProductInstanceGraphics> productInstancesGraphics)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(productInstancesGraphics.IsValid);

		// The cache is keyed by ProductId, so instances of the same product share one scan of that
		// product's nested instances.
		Dictionary<ModelId, ConstantDictionary<RepositoryObjectId, int>> shellIndicesByProductId = new Dictionary<ModelId, ConstantDictionary<RepositoryObjectId, int>>();

		foreach (IfcProductInstanceGraphics productInstanceGraphics in productInstancesGraphics)
		{
			UpdateProductInstanceGraphics(productInstanceGraphics.ProductInstance, productInstanceGraphics.GraphicShells,
				GetOrAddShellIndicesByGraphicInstanceId(shellIndicesByProductId, productInstanceGraphics.Product));
		}
	}

	private static ConstantDictionary<RepositoryObjectId, int> GetOrAddShellIndicesByGraphicInstanceId(
		Dictionary<ModelId, ConstantDictionary<RepositoryObjectId, int>> shellIndicesByProductId, IProduct product)
	{
		if (!shellIndicesByProductId.TryGetValue(product.ProductId, out ConstantDictionary<RepositoryObjectId, int> shellIndices))
		{
			shellIndices = GetShellIndicesByGraphicInstanceId(product);
			shellIndicesByProductId.Add(product.ProductId, shellIndices);
		}

		return shellIndices;
	}

	/// <summary>
	/// The result maps each graphic instance's DataObjectId to its shell index, and non-graphic
	/// instances are skipped.
	/// </summary>
	private static ConstantDictionary<RepositoryObjectId, int> GetShellIndicesByGraphicInstanceId(IProduct product)
	{
		ConstantDictionary<RepositoryObjectId, int>.Builder graphicInstanceIdByShellIndex = ConstantDictionary.CreateBuilder<RepositoryObjectId, int>(0);

		foreach (IProductInstance productInstance in product.NestedInstances)
		{
			if (TryGetShellIndex(productInstance, out int shellIndex))
			{
				graphicInstanceIdByShellIndex.Add(productInstance.Id.DataObjectId, shellIndex);
			}
		}

		return graphicInstanceIdByShellIndex.MoveToConstant();
	}

	/// <summary>
	/// Nested instances of the product instance are matched by DataObjectId against the product's
	/// graphic instances. Those without a match are left untouched, and no instance is created or
	/// removed here.
	/// </summary>
	private void UpdateProductInstanceGraphics(IProductInstance productInstanceToUpdate, IfcGraphicShells instanceGraphicShells,
		ConstantDictionary<RepositoryObjectId, int> shellIndicesByGraphicInstanceId)
	{
		foreach (IProductInstance productInstance in productInstanceToUpdate.NestedInstances)
		{
			if (shellIndicesByGraphicInstanceId.TryGetValue(productInstance.Id.DataObjectId, out int shellIndex))
			{
				WriteGraphicShell(productInstance, instanceGraphicShells[shellIndex]);
			}
		}
	}

	private static IProduct GetIfcGraphicProduct(IProduct productWithGraphicInstances, IProduct ifcGraphicProduct)
	{
		IProductInstance? productFirstGraphicInstance =
			productWithGraphicInstances.NestedInstances.FirstOrDefault(instance => instance.TryGetPredefinedFamily<IIfcGraphics>(out _));

		return productFirstGraphicInstance?.Product ?? ifcGraphicProduct;
	}

	private static void RemoveObsoleteGraphicInstances(IProduct productToUpdate, IProduct graphicProduct, IfcGraphicShells activeShells)
	{
		HashSet<int> updatedShellIndices = new HashSet<int>();
		List<IProductInstance> instancesToRemove = new List<IProductInstance>();

		foreach (IProductInstance productInstance in productToUpdate.NestedInstances)
		{
			if (!TryGetShellIndex(productInstance, out int shellIndex))
			{
				continue;
			}

			// An instance is removed when it belongs to another graphic product, when its index is
			// at or beyond the active shell count, or when an earlier instance already claimed the
			// same index.
			if (productInstance.Product.ProductId != graphicProduct.ProductId || shellIndex >= activeShells.Count || !updatedShellIndices.Add(shellIndex))
			{
				instancesToRemove.Add(productInstance);
			}
		}

		// Removal happens after the scan so that NestedInstances is not changed while it is being
		// enumerated.
		foreach (IProductInstance instanceToRemove in instancesToRemove)
		{
			productToUpdate.RemoveProductInstance(instanceToRemove);
		}
	}

	private void UpdateActiveGraphicInstances(IProduct productToUpdate, IProduct graphicProduct, IfcGraphicShells activeShells)
	{
		Dictionary<int, IProductInstance> graphicInstancesByShellIndex = GetGraphicInstancesByShellIndex(productToUpdate);

		// Every index from 0 to Count minus 1 ends up with exactly one instance, either an
		// existing one or a new one.
		for (int shellIndex = 0; shellIndex < activeShells.Count; ++shellIndex)
		{
			if (!graphicInstancesByShellIndex.TryGetValue(shellIndex, out IProductInstance? graphicInstance))
			{
				graphicInstance = CreateGraphicInstance(productToUpdate, graphicProduct, shellIndex);
			}

			WriteGraphicShell(graphicInstance, activeShells[shellIndex]);
		}
	}

	private static Dictionary<int, IProductInstance> GetGraphicInstancesByShellIndex(IProduct product)
	{
		Dictionary<int, IProductInstance> graphicInstancesByShellIndex = new Dictionary<int, IProductInstance>();

		foreach (IProductInstance productInstance in product.NestedInstances)
		{
			if (TryGetShellIndex(productInstance, out int shellIndex))
			{
				graphicInstancesByShellIndex.Add(shellIndex, productInstance);
			}
		}

		return graphicInstancesByShellIndex;
	}

	private static bool TryGetShellIndex(IProductInstance instance, out int shellIndex)
	{
		if (!instance.TryGetPredefinedFamily(out ProductInstancePredefinedFamily<IIfcGraphics> ifcGraphics))
		{
			// The zero is only a placeholder, and callers rely on the false result.
			shellIndex = 0;

			return false;
		}

		shellIndex = ifcGraphics.Facade().IfcShellIndex;

		return true;
	}

	private static IProductInstance CreateGraphicInstance(IProduct product, IProduct graphicProduct, int shellIndex)
	{
		IProductInstance insertedInstance = product.NewProductInstance(graphicProduct);
		var graphicsFacade = insertedInstance.GetPredefinedFamilyOrThrow<IIfcGraphics>().EditableFacade();
		// The shell index is stored on the new instance so that later passes find it through
		// TryGetShellIndex.
		graphicsFacade.SetProperty(f => f.IfcShellIndex, shellIndex);

		return insertedInstance;
	}

	private void WriteGraphicShell(IProductInstance graphicInstance, IfcGraphicShell graphicShell)
	{
		// Mesh and color belong to the IStaticGraphicCompressible family and the transformation to
		// ISpaceGraphicModel. GetPredefinedFamilyOrThrow throws if either family is missing.
		IPredefinedFamily ifcGraphicFamily = graphicInstance.GetPredefinedFamilyOrThrow<IStaticGraphicCompressible>().AsRepositoryObject();
		IPropertyInstance meshProperty = ifcGraphicFamily.GetProperty(_meshId);
		IPropertyInstance colorProperty = ifcGraphicFamily.GetProperty(_colorId);
		IPropertyInstance transformationProperty = graphicInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().AsRepositoryObject().GetProperty(_transformationId);

		// Each value is written before its lock state, pairing every property with the unlock flag
		// from the shell.
		PropertyInstanceWriter.SetMeshPropertyValue(meshProperty, graphicShell.Mesh);
		PropertyInstanceWriter.SetPropertyLockState(meshProperty, graphicShell.IsMeshUnlocked);
		PropertyInstanceWriter.SetPropertyValue(colorProperty, graphicShell.Color);
		PropertyInstanceWriter.SetPropertyLockState(colorProperty, graphicShell.IsColorUnlocked);
		PropertyInstanceWriter.SetPropertyValue(transformationProperty, graphicShell.Transformation);
		PropertyInstanceWriter.SetPropertyLockState(transformationProperty, graphicShell.IsTransformationUnlocked);
	}
}
