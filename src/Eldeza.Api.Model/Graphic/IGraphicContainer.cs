using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// Keeps one graphic product per mesh in an exchange model.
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
}
