namespace Eldeza.Constructions.ClientLogic;

/// <summary>
/// The fix a construction problem notification offers.
/// </summary>
public enum ConstructionFix
{
    /// <summary>
    /// Remap the instances whose construction mapping needs it.
    /// </summary>
    RemapInstances,

    /// <summary>
    /// Rebind the objects bound outside the construction tree.
    /// </summary>
    RebindObjects,

    /// <summary>
    /// Add a root construction to the product.
    /// </summary>
    AddRootConstruction,
}
