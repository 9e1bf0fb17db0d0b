/*
 * Creates graphic products for meshes in a publish model and reuses one product for each distinct
 * mesh. Raw vertices and faces are first compressed into a HashedMeshGraphic, which serves as the
 * dictionary key. The first request for a mesh creates a product in the model, caches it, and
 * writes the mesh hash, the mesh, a white colour, a default name and an individual product kind.
 * Later requests with an equal mesh return the cached product. SetMeshGraphic writes the same mesh
 * properties onto a product the caller supplies, without caching it.
 */
using System.Collections.Generic;

using Eldeza.Api.Model.Models;
using Eldeza.Api.Model.PredefinedFamilies;
using Eldeza.CommonValueObjects;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Cds.Graphic;

internal sealed class MeshContainer : IGraphicContainer
{
	private const string DefaultGraphicNameValue = "Графика";

	/// <summary>
	/// Lookups rely on HashedMeshGraphic equality, and this class never removes entries.
	/// </summary>
	private readonly Dictionary<HashedMeshGraphic, ICdsProduct> _meshes = new();

	private readonly Publish.PublishModel _model;


	internal MeshContainer(Publish.PublishModel model)
	{
		Guard.ThrowIf.Argument.IsNull(model, nameof(model));

		_model = model;
	}

	public ICdsProduct GetOrCreateGraphicProduct(
		ReadOnlyList<Position3D> vertices,
		ReadOnlyList<int> faces)
	{
		var meshGraphic = CompressedMeshGraphicCreator.CreateHashedMeshGraphic(vertices, faces);
		return GetOrCreateGraphicProduct(meshGraphic);
	}

	public ICdsProduct GetOrCreateGraphicProduct(
		HashedMeshGraphic meshGraphic)
	{
		if (_meshes.TryGetValue(meshGraphic, out var graphicProduct))
		{
			return graphicProduct;
		}

		graphicProduct = _model.NewProduct();
		_meshes.Add(meshGraphic, graphicProduct);

		SetMesh(graphicProduct, meshGraphic);
		graphicProduct.Properties.SetValue(EldezaFamilies.ProductName.Name, DefaultGraphicNameValue);
		graphicProduct.Properties.SetValue(EldezaFamilies.Categorization.ProductKind, ProductKind.Individual);

		return graphicProduct;
	}

	public void SetMeshGraphic(
		ICdsProduct product,
		ReadOnlyList<Position3D> vertices,
		ReadOnlyList<int> faces)
	{
		var meshGraphic = CompressedMeshGraphicCreator.CreateHashedMeshGraphic(vertices, faces);
		SetMesh(product, meshGraphic);
	}

	private static void SetMesh(IPropertyContainer product, HashedMeshGraphic meshGraphic)
	{
		product.KeyProperties.SetValue(GraphicFamilies.GraphicHashCode.HashCode, meshGraphic.Hash);
		product.Properties.SetValue(EldezaFamilies.StaticGraphicCompressible.Mesh, meshGraphic.Mesh);
		// Every mesh gets the same white colour, whichever product it is on.
		product.Properties.SetValue(EldezaFamilies.StaticGraphicCompressible.Color, Color.FromSRgb(255, 255, 255, 255, true));
	}
}
