/*
 * Reads the tree's parallel per-position arrays: a construction, its parent, its first child and
 * its next sibling are all found by the same int position.
 */
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Constructions;

public sealed partial class ConstructionTree
{
    private IReadOnlyProductInstance GetConstruction(int position) => _constructions[position];

    private bool TryGetParentPosition(int position, out int parentPosition)
    {
        parentPosition = _parentPositions[position];
        // A stored NoPosition means the construction has no parent; on false the out value is that
        // sentinel and must not be used as an index.
        return parentPosition != NoPosition;
    }

    /// <summary>
    /// Unlike TryGetParentPosition, this getter and the next return the stored value unchecked, so
    /// any NoPosition test is left to the caller.
    /// </summary>
    private int GetFirstChildPosition(int position) => _firstChildPositions[position];

    private int GetNextSiblingPosition(int position) => _nextSiblingPositions[position];
}
