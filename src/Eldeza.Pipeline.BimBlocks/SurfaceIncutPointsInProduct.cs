/*
 * Indexes surface incut points in two directions: from a linear-volume instance to its whole set,
 * and from each connection-point instance back to the linear volume that owns it. Add writes the
 * set plus one reverse entry per point, and Remove deletes both. AddOrUpdate is a Remove followed
 * by an Add, so the two maps change together. Sets that are empty when added are not stored.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Врезки в сборку, организованные по точкам и телам для быстрого доступа
/// </summary>
internal readonly struct SurfaceIncutPointsInProduct
{
    private readonly Dictionary<ProductInstanceId, SurfaceIncutPoints> _surfaceIncutPointsByLinearVolumes = new();
    private readonly Dictionary<ProductInstanceId, ProductInstanceId> _linearVolumesByIncutPoints = new();

    /// <summary>
    /// The explicit constructor is what runs the field initializers. A default instance of this
    /// struct would have null dictionaries.
    /// </summary>
    public SurfaceIncutPointsInProduct()
    {
    }

    internal bool IsPointAlreadyOnSurface(ProductInstanceId instanceWithConnectionPointId)
    {
        return _linearVolumesByIncutPoints.ContainsKey(instanceWithConnectionPointId);
    }

    internal bool TryGetSurfaceIncutPointsByConnectionPointId(ProductInstanceId instanceWithConnectionPointId,
        out ProductInstanceId instanceWithLinearVolumeId, [MaybeNullWhen(false)] out SurfaceIncutPoints surfaceIncutPoints)
    {
        if (!_linearVolumesByIncutPoints.TryGetValue(instanceWithConnectionPointId, out instanceWithLinearVolumeId))
        {
            surfaceIncutPoints = null;
            return false;
        }

        // Direct indexing works here because Add and Remove write and delete reverse entries
        // together with their forward set.
        surfaceIncutPoints = _surfaceIncutPointsByLinearVolumes[instanceWithLinearVolumeId];

        return true;
    }

    internal bool TryGetSurfaceIncutPoints(ProductInstanceId instanceWithLinearVolumeId, [MaybeNullWhen(false)] out SurfaceIncutPoints surfaceIncutPoints) =>
        _surfaceIncutPointsByLinearVolumes.TryGetValue(instanceWithLinearVolumeId, out surfaceIncutPoints);

    internal Optional<SurfaceIncutPoints> GetNotEmptySurfaceIncutPointsOrNone(ProductInstanceId instanceWithLinearVolumeId)
	{
        if (!_surfaceIncutPointsByLinearVolumes.TryGetValue(instanceWithLinearVolumeId, out SurfaceIncutPoints surfaceIncutPoints))
		{
            return Optional<SurfaceIncutPoints>.None;
		}

        return surfaceIncutPoints;
	}

    internal void Add(ProductInstanceId instanceWithLinearVolumeId, SurfaceIncutPoints surfaceIncutPoints)
    {
        Guard.ThrowIf.Argument.IsNull(surfaceIncutPoints);

		// Skipping empty sets keeps them out of both maps. GetNotEmptySurfaceIncutPointsOrNone
		// relies on this and does no Count check of its own.
		if (surfaceIncutPoints.Count == 0)
		{
            return;
		}

        // Add throws if this linear volume is already indexed, and the loop throws if a connection
        // point is already mapped to any volume.
        _surfaceIncutPointsByLinearVolumes.Add(instanceWithLinearVolumeId, surfaceIncutPoints);

        foreach (var (instanceWithConnectionPointId, _) in surfaceIncutPoints)
        {
            _linearVolumesByIncutPoints.Add(instanceWithConnectionPointId, instanceWithLinearVolumeId);
        }
    }

    internal bool Remove(ProductInstanceId instanceWithLinearVolumeId, [MaybeNullWhen(false)] out SurfaceIncutPoints surfaceIncutPoints)
    {
        /* Удаляем набор врезок на одно из оборудований участникоы поверхности врезки */
        if (!_surfaceIncutPointsByLinearVolumes.Remove(instanceWithLinearVolumeId, out surfaceIncutPoints))
        {
            return false; //такой врезки нет на этом оборудовании 
        }

        /* Удаляем точки врезки */
        foreach (var (instanceWithConnectionPointId, _) in surfaceIncutPoints)
        {
            _linearVolumesByIncutPoints.Remove(instanceWithConnectionPointId);
        }

        return true;
    }

    internal void AddOrUpdate(ProductInstanceId instanceWithLinearVolumeId, SurfaceIncutPoints surfaceIncutPoints)
	{
        Guard.ThrowIf.Argument.IsNull(surfaceIncutPoints);

        Remove(instanceWithLinearVolumeId, out _);

        // Because Remove runs first, passing an empty set leaves the linear volume with no entry
        // at all.
        Add(instanceWithLinearVolumeId, surfaceIncutPoints); 
    }
}
