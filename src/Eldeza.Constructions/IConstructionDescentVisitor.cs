using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions;

/// <summary>
/// Visitor of the constructions met while descending from a root construction to one of its
/// nested constructions, the root first.
/// </summary>
internal interface IConstructionDescentVisitor
{
    /// <summary>
    /// Visits the next construction on the way down.
    /// </summary>
    void Visit(IReadOnlyProductInstance construction);
}
