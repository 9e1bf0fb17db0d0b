using Guard;

using System.Buffers;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Single-element ref-struct that rents one array from an <see cref="ArrayPool{T}"/> at construction
/// and returns it at <see cref="Dispose"/>.
/// </summary>
/// <remarks>
/// <para>
/// A <c>ref struct</c> has no finalizer, so <c>using</c> (or explicit Dispose) at every call site is
/// the only way the array gets back to the pool.
/// </para>
/// <para>
/// <c>clearOnReturn</c> is forwarded verbatim to <c>ArrayPool.Return</c>: when true, the
/// array contents are zeroed before the pool may re-issue them — useful for sanitising scratch
/// buffers that may carry sensitive data; costs an O(n) pass on every dispose.
/// </para>
/// </remarks>
internal ref struct PooledArrayScope<T>
{
    private T[] _array;
    private readonly ArrayPool<T> _pool;
    private readonly bool _clearOnReturn;

    public PooledArrayScope(ArrayPool<T> pool, int minLength, bool clearOnReturn = false)
    {
        ThrowIf.Argument.IsNull(pool, nameof(pool));

        _pool          = pool;
        // Rent may return a longer array than asked for, so callers must rely on their own counts
        // and not on Array.Length.
        _array         = pool.Rent(minLength);
        _clearOnReturn = clearOnReturn;
    }

    /// <summary>The rented array. Length is at least the requested <c>minLength</c>, possibly larger.</summary>
    public T[] Array => _array;

    /// <summary>
    /// Detaches the rented array from this scope so the caller takes ownership of returning it
    /// to the pool. After this call <see cref="Dispose"/> is a no-op and the caller must arrange
    /// their own <c>pool.Return(...)</c>.
    /// </summary>
    public T[] Detach()
    {
        var rented = _array;

        // After detaching, Dispose finds null and returns nothing, so the array is never returned
        // twice.
        _array = null!;

        return rented;
    }

    public void Dispose()
    {
        // The null check makes repeated Dispose calls, and Dispose after Detach, do nothing.
        if(_array is not null)
        {
            _pool.Return(_array, _clearOnReturn);
            _array = null!;
        }
    }
}
