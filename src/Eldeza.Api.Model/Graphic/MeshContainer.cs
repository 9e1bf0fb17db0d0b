using Eldeza.Api.Model.PredefinedFamilies;
using Eldeza.CommonValueObjects;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// Keeps one graphic product per mesh in an exchange model: the product is identified by the hash
/// of its compressed mesh (a key property) and holds the mesh, a white color, a name and the
/// graphic product kind. A colored graphic gets its own product per mesh and color, with the color
/// as a further key property. The form of this version's model of Cds/Graphic/MeshContainer.cs.
/// </summary>
internal sealed class MeshContainer : IGraphicContainer
{
    private const string DefaultGraphicNameValue = "Графика";

    private readonly Dictionary<HashedMeshGraphic, INewExchangeProduct> _meshes = new();

    private readonly Dictionary<(HashedMeshGraphic Mesh, Color Color), INewExchangeProduct> _coloredMeshes = new();

    private readonly ExchangeModel _model;

    internal MeshContainer(ExchangeModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        _model = model;
    }

    /// <inheritdoc />
    public INewExchangeProduct GetOrCreateGraphicProduct(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces)
    {
        Guard.ThrowIf.Argument.IsNull(faces);
        Guard.ThrowIf.Argument.IsNull(vertices);

        var meshGraphic = new HashedMeshGraphic(MeshCompressor.ToCompressedMesh(new Eldeza.Mesh.Mesh(vertices, faces)));
        return GetOrCreateGraphicProduct(meshGraphic);
    }

    /// <inheritdoc />
    public INewExchangeProduct GetOrCreateGraphicProduct(HashedMeshGraphic meshGraphic)
    {
        Guard.ThrowIf.Argument.IsNull(meshGraphic);

        if (_meshes.TryGetValue(meshGraphic, out var graphicProduct))
        {
            return graphicProduct;
        }

        graphicProduct = NewGraphicProduct(meshGraphic);
        _meshes.Add(meshGraphic, graphicProduct);

        graphicProduct.Properties.SetValue(EldezaFamilies.StaticGraphicCompressible.Color, Color.FromSRgb(255, 255, 255, 255, true));

        return graphicProduct;
    }

    /// <inheritdoc />
    public INewExchangeProduct GetOrCreateGraphicProduct(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces, Color color)
    {
        Guard.ThrowIf.Argument.IsNull(color);
        Guard.ThrowIf.Argument.IsNull(faces);
        Guard.ThrowIf.Argument.IsNull(vertices);

        var meshGraphic = new HashedMeshGraphic(MeshCompressor.ToCompressedMesh(new Eldeza.Mesh.Mesh(vertices, faces)));
        if (_coloredMeshes.TryGetValue((meshGraphic, color), out var graphicProduct))
        {
            return graphicProduct;
        }

        graphicProduct = NewGraphicProduct(meshGraphic);
        _coloredMeshes.Add((meshGraphic, color), graphicProduct);

        graphicProduct.KeyProperties.SetValue(EldezaFamilies.StaticGraphicCompressible.Color, color);

        return graphicProduct;
    }

    /// <summary>
    /// A new graphic product of the mesh: its hash as a key property, the mesh, the name and the
    /// graphic product kind; the caller gives the color.
    /// </summary>
    private INewExchangeProduct NewGraphicProduct(HashedMeshGraphic meshGraphic)
    {
        var graphicProduct = _model.NewProduct();

        graphicProduct.KeyProperties.SetValue(GraphicFamilies.GraphicHashCode.HashCode, meshGraphic.Hash);
        graphicProduct.Properties.SetValue(EldezaFamilies.StaticGraphicCompressible.Mesh, meshGraphic.Mesh);
        graphicProduct.Properties.SetValue(EldezaFamilies.ProductName.Name, DefaultGraphicNameValue);
        graphicProduct.Properties.SetValue(EldezaFamilies.ProductCategorization.ProductKind, Eldeza.ModelsRepository.BasicData.ProductKind.Graphic);

        return graphicProduct;
    }
}
