namespace Eldeza.Constructions.ClientLogic;

/// <summary>
/// A construction mapping problem of a product.
/// </summary>
public enum ConstructionMappingProblem
{
    /// <summary>
    /// The product has several root constructions.
    /// </summary>
    SeveralRootConstructions,

    /// <summary>
    /// The product has no construction tree, but objects with a tree.
    /// </summary>
    InProductWithoutConstructionTree,

    /// <summary>
    /// The product has instances to remap.
    /// </summary>
    InstancesToRemap,
}
