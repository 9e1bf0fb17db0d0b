using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions;

/// <summary>
/// Visitor of a construction subtree, breadth-first: the roots, then each nested construction with
/// the number of its parent in the order of visits.
/// </summary>
internal interface IConstructionSubtreeVisitor
{
    /// <summary>
    /// Visits a root of the subtree.
    /// </summary>
    void VisitRoot(IReadOnlyProductInstance construction);

    /// <summary>
    /// Visits a nested construction; parentNumber is the number of its parent's visit, from 0.
    /// </summary>
    void VisitChild(IReadOnlyProductInstance construction, int parentNumber);
}
