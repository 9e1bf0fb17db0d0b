using Prisarix.Common.ValueObjects.Common;
using System.Buffers;

namespace Eldeza.MeshGeometry.TriangulatedMeshToolkit;

/// <summary>
/// Shared <see cref="ArrayPool{T}"/> instances for mesh-projection buffers.
/// </summary>
/// <remarks>
/// Requests above <see cref="MaxArrayLength"/> are not pooled, and each bucket keeps at most
/// <see cref="MaxArraysPerBucket"/> arrays. The pools are thread-safe and may be shared by concurrent calls.
/// </remarks>
internal static class MeshGeometryPools
{
    /// <summary>
    /// This is the per-request cap in elements; larger rentals bypass pooling and are freshly
    /// allocated.
    /// </summary>
    private const int MaxArrayLength = 4194304;
    private const int MaxArraysPerBucket = 64;

    /// <summary>
    /// These are separate pools from ArrayPool.Shared, so rentals here never contend with other
    /// users of the shared pool.
    /// </summary>
    public static readonly ArrayPool<int> Int = ArrayPool<int>.Create(MaxArrayLength, MaxArraysPerBucket);

    public static readonly ArrayPool<long> Long = ArrayPool<long>.Create(MaxArrayLength, MaxArraysPerBucket);

    public static readonly ArrayPool<bool> Bool = ArrayPool<bool>.Create(MaxArrayLength, MaxArraysPerBucket);

    public static readonly ArrayPool<sbyte> SByte = ArrayPool<sbyte>.Create(MaxArrayLength, MaxArraysPerBucket);

    public static readonly ArrayPool<Position3D> Position3D = ArrayPool<Position3D>.Create(MaxArrayLength, MaxArraysPerBucket);

    public static readonly ArrayPool<ProjectedMeshEdge> ProjectedMeshEdge = ArrayPool<ProjectedMeshEdge>.Create(MaxArrayLength, MaxArraysPerBucket);
}
