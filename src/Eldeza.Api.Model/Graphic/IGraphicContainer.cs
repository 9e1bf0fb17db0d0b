using Eldeza.CommonValueObjects;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// Keeps one graphic product per mesh in an exchange model, and one per mesh and color for colored
/// graphics.
/// </summary>
internal interface IGraphicContainer
{
    /// <summary>
    /// The graphic product of the mesh, created on first use.
    /// </summary>
    INewExchangeProduct GetOrCreateGraphicProduct(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces);

    /// <summary>
    /// The graphic product of the mesh, created on first use.
    /// </summary>
    INewExchangeProduct GetOrCreateGraphicProduct(HashedMeshGraphic meshGraphic);

    /// <summary>
    /// The graphic product of the mesh in the color, created on first use; the color is one of its
    /// key properties.
    /// </summary>
    INewExchangeProduct GetOrCreateGraphicProduct(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces, Color color);
}
