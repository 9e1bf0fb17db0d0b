using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions;

/// <summary>
/// Construction tree member: a construction id together with its absolute placement and construction tree path.
/// </summary>
public readonly struct ConstructionInTree
{
    /// <summary>
    /// This is internal so that only this assembly builds tree members, always with an absolute
    /// placement and a matching path.
    /// </summary>
    internal ConstructionInTree(
        ProductInstanceId constructionId,
        ProductId constructionProduct,
        TransformationMatrix placement,
        ConstructionPath path)
    {
        // Default-initialized ids are rejected here, so every ConstructionInTree holds valid ids,
        // a placement and a path.
        Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(!constructionProduct.IsEmpty());
        Guard.ThrowIf.Argument.IsNull(placement);
        Guard.ThrowIf.Argument.IsNull(path);

        ConstructionId = constructionId;
        ConstructionProduct = constructionProduct;
        Placement = placement;
        Path = path;
    }

    /// <summary>
    /// <see cref="ProductInstanceId"/> of the construction as in the host construction tree
    /// (in the mapping instance context path).
    /// </summary>
    public ProductInstanceId ConstructionId { get; }

    /// <summary>
    /// Product of the construction.
    /// </summary>
    public ProductId ConstructionProduct { get; }

    /// <summary>
    /// Absolute placement of the construction (start point at root product origin coordinate system).
    /// </summary>
    public TransformationMatrix Placement { get; }

    /// <summary>
    /// Construction tree path of the construction.
    /// </summary>
    public ConstructionPath Path { get; }
}
