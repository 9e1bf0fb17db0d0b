namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// Adds mesh graphics to an exchange model: one graphic product per mesh, instanced in the products
/// that show it.
/// </summary>
public interface IExchangeModelGraphicBuilder
{
    /// <summary>
    /// The graphic product of the mesh in the mesh's color, created on first use.
    /// </summary>
    INewExchangeProduct GetOrCreateGraphicProduct(MeshGraphic meshGraphic);

    /// <summary>
    /// Adds an instance of each part's graphic product to <paramref name="generalGraphicProduct"/>.
    /// </summary>
    IReadOnlyList<IExchangeProductInstance> AddGraphicParts(INewExchangeProduct generalGraphicProduct, IEnumerable<HashedMeshGraphic> graphic);

    /// <summary>
    /// Adds an instance of the mesh's graphic product to <paramref name="product"/>, with the mesh's
    /// color on the instance.
    /// </summary>
    IExchangeProductInstance AddGraphicToProductAsInstance(INewExchangeProduct product, MeshGraphic meshGraphic);
}
