using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions;

/// <summary>
/// Visitor of the constructions of a subtree, met breadth-first: each root first, then every
/// child after its parent.
/// </summary>
internal interface IConstructionSubtreeVisitor
{
    /// <summary>
    /// Visits a construction that starts the traversal.
    /// </summary>
    void VisitRoot(IReadOnlyProductInstance construction);

    /// <summary>
    /// Visits a nested construction; <paramref name="parentNumber"/> is the number of its parent
    /// among the constructions visited so far, counted from 0 in visiting order.
    /// </summary>
    void VisitChild(IReadOnlyProductInstance construction, int parentNumber);
}
