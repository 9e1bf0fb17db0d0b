namespace Eldeza.Constructions.Commands;

/// <summary>
/// Why a product has no construction tree.
/// </summary>
public enum ConstructionTreeAbsence
{
    /// <summary>
    /// The product holds no root construction.
    /// </summary>
    NoRootConstruction,

    /// <summary>
    /// The product holds several root constructions, so its root is not determined.
    /// </summary>
    SeveralRootConstructions
}
