/*
 * A descent visitor whose Visit does nothing, so a traversal run with it performs only the walk
 * itself.
 */
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions;

internal struct EmptyDescentVisitor : IConstructionDescentVisitor
{
    public void Visit(IReadOnlyProductInstance construction)
    {
    }
}
