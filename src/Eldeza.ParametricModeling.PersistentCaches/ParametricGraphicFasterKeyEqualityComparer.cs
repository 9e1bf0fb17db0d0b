/*
 * Lets FASTER hash and compare keys by the graphic's persistent hash, and falls back to full
 * graphic equality only when the hashes match.
 */
using FASTER.core;
using Prisarix.Utilities;

namespace Eldeza.ParametricModeling.PersistentCaches;

/// <summary>
///     The parametric graphic's FASTER cache key equality comparer.
/// </summary>
internal sealed class ParametricGraphicFasterKeyEqualityComparer : IFasterEqualityComparer<ParametricGraphicFasterKey>
{
    public long GetHashCode64(ref ParametricGraphicFasterKey k)
    {
        Guard.ThrowIf.Argument.IsNull(k);

        return k.PersistentHash;
    }

    public bool Equals(ref ParametricGraphicFasterKey left, ref ParametricGraphicFasterKey right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        // Different hashes reject a match without comparing graphics.
        if (left.PersistentHash != right.PersistentHash)
        {
            return false;
        }

        // Equal hashes may still be a collision, so the graphics themselves decide.
        return left.Graphic.Equals(right.Graphic);
    }
}
