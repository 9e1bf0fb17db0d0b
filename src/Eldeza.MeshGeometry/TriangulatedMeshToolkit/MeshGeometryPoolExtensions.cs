using Prisarix.Common.Guard;
using System.Buffers;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Extension methods for <see cref="ArrayPool{T}"/> that simplify the common rent-and-return pattern used by
/// the hot-path code in this project.  The pattern allocates a temporary scratch array, uses it within a
/// local scope, then returns it.  Using a <see langword="using"/>-based scope removes that boilerplate and
/// guarantees the buffer is always returned, even when an exception occurs.
/// </summary>
internal static class MeshGeometryPoolExtensions
{
    /// <summary>
    /// Rents an array of at least <paramref name="minLength"/> elements from <paramref name="pool"/> and
    /// returns a <see cref="PooledArrayScope{T}"/> that owns it.  When the scope is disposed the array is
    /// returned automatically via <c>using</c>.
    /// </summary>
    /// <param name="pool">The pool to rent from.</param>
    /// <param name="minLength">The minimum required array length.  The rented array may be larger.</param>
    /// <param name="clearOnReturn">
    /// When <see langword="true"/> the array is cleared before being returned to the pool, preventing
    /// stale data from leaking into the next renter. Use this when the buffer holds managed references.
    /// </param>
    public static PooledArrayScope<T> RentScope<T>(
        this ArrayPool<T> pool,
        int               minLength,
        bool              clearOnReturn = false)
    {
        // The pool must be non-null because the scope keeps it to hand the array back on disposal.
        ThrowIf.Argument.IsNull(pool);

        // The scope owns the rented array from here on, so callers must dispose it exactly once,
        // normally through a using declaration.
        return new PooledArrayScope<T>(pool, minLength, clearOnReturn);
    }
}
