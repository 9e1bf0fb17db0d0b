/*
 * Tracks which connection points lie on the surface of a symmetrical linear volume with their Z
 * direction pointing inward (incut points), and keeps that mapping current as the product changes.
 * The constructor fills two spatial indexes, one of linear volumes and one of connection points,
 * from the providers and computes every volume's incut points once. Afterwards callers report ids
 * through AddPossiblyChangedInstance and then call ApplyChanges, which diffs the composition,
 * refreshes both indexes and recalculates only the affected volumes and points. Results are read
 * through GetNotEmptySurfaceIncutPointsOrNone. A point already recorded on some volume's surface
 * is skipped when other volumes are scanned.
 */
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.CollectionsObjectPools;
using Eldeza.Functional;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline.BasicBlocks;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks;

internal sealed class SurfacesAndPointsInProduct {
	
	/// <summary>
	/// Margin passed to both spatial indexes when they are built.
	/// </summary>
	private static readonly Meter IntersectionTolerance = Meter.Epsilon * 2;
	private readonly SpatialProductInstancesWithAdditionalData<LinearVolumeData> _linearVolumes;
	private readonly SpatialProductInstancesWithAdditionalData<ConnectionPointData> _connectionPoints;
	private readonly SurfaceIncutPointsInProduct _surfaceIncutPointsInProduct = new();
	/// <summary>
	/// Kept so ApplyChanges can tell whether a new collection object was passed; the comparison is
	/// by reference, so passing the same instance skips the composition diff.
	/// </summary>
	private IReadOnlyCollection<ProductInstanceId> _lastInstancesInProduct;
	/// <summary>
	/// Ids reported since the last ApplyChanges, plus instances that the composition diff finds as
	/// added; cleared once they have been processed.
	/// </summary>
	private readonly HashSet<ProductInstanceId> _changedInstanceIds = new();
	
	public SurfacesAndPointsInProduct(
		IReadOnlyCollection<ProductInstanceId> allInstancesInProduct,
		ProductInstanceDescriptionProvider<IInstanceWithLinearVolume> linearVolumeProvider,
		ProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription> connectionPointProvider) {
		Guard.ThrowIf.Argument.IsNull(allInstancesInProduct);
		_linearVolumes = new(
			GetInstancesWithLinearVolume(allInstancesInProduct, linearVolumeProvider),
			IntersectionTolerance);
		_connectionPoints = new(
			GetInstancesWithConnectionPoint(allInstancesInProduct, connectionPointProvider),
			IntersectionTolerance);
		_lastInstancesInProduct = allInstancesInProduct;

		// Broad phase first: only points whose boxes fall inside the volume's bounding box are
		// given the exact surface test.
		foreach (var linearVolumeId in _linearVolumes.Ids) {
			var linearVolumeData = _linearVolumes.GetData(linearVolumeId);
			var linearVolumeBoundingBox = linearVolumeData.BoundingBox();
			// The pooled list is returned at the end of each loop iteration, so every volume
			// starts with a fresh list.
			using var pickInstancesInBoundingBoxHandler = ListPool<ProductInstanceId>.Instance.GetHandler(out var pickedInstances);
			_connectionPoints.Traverse(
				in linearVolumeBoundingBox,
				static (id, list) => list.Add(id),
				pickedInstances);

			// Created lazily so a volume with no incut points gets no entry at all.
			ConstantList<IncutPoint>.Builder? incutPointsBuilder = null;
			foreach (var nearbyInstanceId in pickedInstances) {
				// The first volume in Ids order that claims a point keeps it; later volumes skip
				// it.
				if (_surfaceIncutPointsInProduct.IsPointAlreadyOnSurface(nearbyInstanceId))
					continue;
				var nearbyInstanceData = _connectionPoints.GetData(nearbyInstanceId);
				if (!ContainsPointOnSurfaceDirectedInward(linearVolumeData, nearbyInstanceData))
					continue;
				var builder = incutPointsBuilder ??= ConstantList.CreateBuilder<IncutPoint>(0);
				builder.Add(new (nearbyInstanceId, nearbyInstanceData.Position));
			}
			if (incutPointsBuilder is null)
				continue;
			_surfaceIncutPointsInProduct.Add(linearVolumeId, new (incutPointsBuilder.Value.MoveToConstant()));
		}
	}

	public IEnumerable<ProductInstanceId> LinearVolumeIds => _linearVolumes.Ids;
	
	public Optional<SurfaceIncutPoints> GetNotEmptySurfaceIncutPointsOrNone(ProductInstanceId productInstanceId)
		=> _surfaceIncutPointsInProduct.GetNotEmptySurfaceIncutPointsOrNone(productInstanceId);

	/// <summary>
	/// Only records the id; nothing is recomputed until ApplyChanges runs.
	/// </summary>
	public void AddPossiblyChangedInstance(ProductInstanceId productInstanceId) => _changedInstanceIds.Add(productInstanceId);

	public void ApplyChanges(
		IReadOnlyCollection<ProductInstanceId> allInstancesInProduct,
		ProductInstanceDescriptionProvider<IInstanceWithLinearVolume> linearVolumeProvider,
		ProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription> connectionPointProvider) {
		Guard.ThrowIf.Argument.IsNull(allInstancesInProduct);
		// Overload for callers that do not need to know which volumes changed; the pooled result
		// set is discarded on return.
		using var volumeIdsWithChangedIncutPointsHandler = HashSetPool<ProductInstanceId>.Instance.GetHandler(out var volumeInstancesWithCompositionChanges);
		ApplyChanges(allInstancesInProduct, linearVolumeProvider, connectionPointProvider, volumeInstancesWithCompositionChanges);
	}
	
	public void ApplyChanges(
		IReadOnlyCollection<ProductInstanceId> allInstancesInProduct,
		ProductInstanceDescriptionProvider<IInstanceWithLinearVolume> linearVolumeProvider,
		ProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription> connectionPointProvider,
		HashSet<ProductInstanceId> volumeIdsWithChangedIncutPoints) {
		Guard.ThrowIf.Argument.IsNull(volumeIdsWithChangedIncutPoints);
		Guard.ThrowIf.Argument.IsNull(allInstancesInProduct);
		using var pooledByPredicateRemovedInstancesHandler = HashSetPool<ProductInstanceId>.Instance.GetHandler(out var compositionRemovedInstances);
		// Reference comparison: an unchanged collection object means no instances were added or
		// removed, and only explicitly reported ids are processed.
		if (allInstancesInProduct != _lastInstancesInProduct) {
			CollectCompositionChanges(
				_lastInstancesInProduct,
				allInstancesInProduct,
				_changedInstanceIds,
				compositionRemovedInstances);
		}
		// Updated even when unchanged, so the next call diffs against this collection.
		_lastInstancesInProduct = allInstancesInProduct;
		// Composition additions are already merged into _changedInstanceIds, so both counts being
		// zero means there is truly nothing to do.
		if (_changedInstanceIds.Count is 0 && compositionRemovedInstances.Count is 0)
			return;

		using var changedLinearVolumeIdsHandler = HashSetPool<ProductInstanceId>.Instance.GetHandler(out var changedLinearVolumeIds);
		using var changedConnectionPointIdsHandler = HashSetPool<ProductInstanceId>.Instance.GetHandler(out var changedConnectionPointIds);
		// Removed instances leave the changed set so they are not looked up again below, and count
		// as changed only if an index actually held them.
		foreach (var removedInstance in compositionRemovedInstances) {
			_changedInstanceIds.Remove(removedInstance);
			if (_linearVolumes.Remove(removedInstance))
				changedLinearVolumeIds.Add(removedInstance);
			if (_connectionPoints.Remove(removedInstance))
				changedConnectionPointIds.Add(removedInstance);
		}
		// Each id is re-read from the providers; it joins a changed set only when AddOrUpdate or
		// Remove on the index returns true.
		foreach (var changedInstanceId in _changedInstanceIds) {
			if (UpdateInstanceWithLinearVolume(changedInstanceId, linearVolumeProvider))
				changedLinearVolumeIds.Add(changedInstanceId);
			if (UpdateInstanceWithConnectionPoint(changedInstanceId, connectionPointProvider))
				changedConnectionPointIds.Add(changedInstanceId);
		}
		
		// Runs only after both indexes are current, because the recalculation queries them.
		RecalculateIncutPoints(changedLinearVolumeIds, changedConnectionPointIds, volumeIdsWithChangedIncutPoints);
		_changedInstanceIds.Clear();
	}
	
	/// <summary>
	/// Uses the versioned diff when one is available; otherwise it does a full set difference.
	/// Example: last {A,B,C}, current {B,C,D}: removed starts as {A,B,C}, B and C are taken out of
	/// it, and D was not present so it becomes added, giving removed {A} and added {D}.
	/// </summary>
	private static void CollectCompositionChanges(
		IReadOnlyCollection<ProductInstanceId> lastInstances,
		IReadOnlyCollection<ProductInstanceId> currentInstances,
		HashSet<ProductInstanceId> addedInstances,
		HashSet<ProductInstanceId> removedInstances) {
		if (VersionedComposition.TryGetChangesSince(lastInstances, currentInstances, out var changes)) {
			removedInstances.AddRange(changes.Removed);
			addedInstances.AddRange(changes.Added);
			return;
		}
		removedInstances.AddRange(lastInstances);
		foreach (var currentInstanceId in currentInstances) {
			if (!removedInstances.Remove(currentInstanceId))
				addedInstances.Add(currentInstanceId);
		}
	}

	/// <summary>
	/// A missing description removes the point from the index, so the id counts as changed only if
	/// it was indexed before.
	/// </summary>
	private bool UpdateInstanceWithConnectionPoint(ProductInstanceId id, ProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription> connectionPointProvider) {
		if (connectionPointProvider.TryGetDescription(id, out var withConnectionPoint))
			return _connectionPoints.AddOrUpdate(id, CreateConnectionPointData(withConnectionPoint));
		return _connectionPoints.Remove(id);
	}

	/// <summary>
	/// Non-symmetrical volumes are treated like missing ones and removed, matching the filter used
	/// when the index is built.
	/// </summary>
	private bool UpdateInstanceWithLinearVolume(ProductInstanceId id, ProductInstanceDescriptionProvider<IInstanceWithLinearVolume> linearVolumeProvider) {
		if (linearVolumeProvider.TryGetDescription(id, out var withLinearVolume)) {
			var volume = withLinearVolume.LinearVolume;
			if (volume.IsSymmetrical())
				return _linearVolumes.AddOrUpdate(id, CreateLinearVolumeData(withLinearVolume));
		}
		return _linearVolumes.Remove(id);
	}

	/// <summary>
	/// Works in four phases: changed volumes drop their lists and hand their points to the changed
	/// points; surviving changed volumes rescan their boxes; remaining changed points are moved
	/// between volume lists through builders; finally the builders are written back.
	/// </summary>
	private void RecalculateIncutPoints(
		ReadOnlySet<ProductInstanceId> changedLinearVolumeIds,
		HashSet<ProductInstanceId> changedConnectionPointIds,
		HashSet<ProductInstanceId> volumeIdsWithChangedIncutPoints) {
		foreach (var changedLinearVolumeId in changedLinearVolumeIds) {
			MoveIncutPointsToChanged(changedLinearVolumeId, changedConnectionPointIds);
			// Removed volumes are reported too, since their incut points disappeared.
			volumeIdsWithChangedIncutPoints.Add(changedLinearVolumeId);
		}
		using var pointIdsListHandler = HashSetPool<ProductInstanceId>.Instance.GetHandler(out var pooledPointIdsList);
		// Volumes removed from the index fail TryGetData and keep no entry.
		foreach (var changedLinearVolumeId in changedLinearVolumeIds) {
			if (_linearVolumes.TryGetData(changedLinearVolumeId, out var linearVolumeData))
				UpdateIncutPointsForLinearVolume(changedLinearVolumeId, linearVolumeData, pooledPointIdsList);
		}
		changedConnectionPointIds.ExceptWith(pooledPointIdsList); // so that they aren't scanned again
		// there we don't update immediately because we need to remove all from
		// volumes and after that add
		var builders = new Dictionary<ProductInstanceId, ConstantList<IncutPoint>.Builder>();
		// Removal from the old list happens before the new lookup, so a point that stays on the
		// same volume is not listed twice.
		foreach (var changedConnectionPointId in changedConnectionPointIds) {
			RemovePointFromOldVolumeList(changedConnectionPointId, builders);
			if (_connectionPoints.TryGetData(changedConnectionPointId, out var pointData))
				TryAddPointToNewVolumeList(changedConnectionPointId, pointData, builders);
		}
		// updating to a new list
		foreach (var (instanceWithVolumeId, builder) in builders) {
			// Each touched volume is written back once, with all of its removals and additions
			// already applied.
			_surfaceIncutPointsInProduct.AddOrUpdate(instanceWithVolumeId, new (builder.MoveToConstant()));
			volumeIdsWithChangedIncutPoints.Add(instanceWithVolumeId);
		}
	}

	/// <summary>
	/// Drops a volume's stored incut points and queues their connection ids for reassignment; does
	/// nothing if the volume had no entry.
	/// </summary>
	private void MoveIncutPointsToChanged(
		ProductInstanceId volumeId,
		HashSet<ProductInstanceId> changedConnectionPointIds) {
		if (!_surfaceIncutPointsInProduct.Remove(volumeId, out var incutPoints))
			return;
		foreach (var (connectionId, _) in incutPoints)
			changedConnectionPointIds.Add(connectionId);
	}

	/// <summary>
	/// The shared id set grows as each volume claims points, so later volumes in the same pass skip
	/// those points.
	/// </summary>
	private void UpdateIncutPointsForLinearVolume(
		ProductInstanceId volumeId,
		LinearVolumeData linearVolumeData,
		HashSet<ProductInstanceId> alreadyOnSurfacePointIds) {
		var surfaceIncutPoints = FindPointsOnSurfaceOfLinearVolume(linearVolumeData, alreadyOnSurfacePointIds);
		// May store SurfaceIncutPoints.Empty; GetNotEmptySurfaceIncutPointsOrNone is the read path
		// that filters empty entries out.
		_surfaceIncutPointsInProduct.AddOrUpdate(volumeId, surfaceIncutPoints);
		foreach (var (connectionId, _) in surfaceIncutPoints)
			alreadyOnSurfacePointIds.Add(connectionId);
	}

	/// <summary>
	/// Attaches the point to the first volume that accepts it; a point on no surface is simply left
	/// out.
	/// </summary>
	private void TryAddPointToNewVolumeList(
		ProductInstanceId connectionId,
		ConnectionPointData point,
		Dictionary<ProductInstanceId, ConstantList<IncutPoint>.Builder> changedSurfaceIncutPoints) {
		if (!TryFindTraceSegmentWithPointOnSurface(point, out var instanceWithVolumeId))
			return;
		var incutPoint = new IncutPoint(connectionId, point.Position);
		AddPointToList(in incutPoint, instanceWithVolumeId, changedSurfaceIncutPoints);
	}
	
	/// <summary>
	/// The first time a volume is touched in a pass, its builder is seeded from the stored list;
	/// the stored list itself stays unchanged until the write-back phase.
	/// </summary>
	private void RemovePointFromOldVolumeList(
		ProductInstanceId connectionId,
		Dictionary<ProductInstanceId, ConstantList<IncutPoint>.Builder> changedSurfaceIncutPoints) {
		if (!_surfaceIncutPointsInProduct.TryGetSurfaceIncutPointsByConnectionPointId(connectionId, out var instanceWithVolumeId, out var incutPoints))
			return;
		
		if (!changedSurfaceIncutPoints.TryGetValue(instanceWithVolumeId, out var builder)) {
			builder = ConstantList.CreateBuilder<IncutPoint>(incutPoints.Count);
			builder.AddRangeReadOnly(incutPoints.AsPointsList());
			changedSurfaceIncutPoints.Add(instanceWithVolumeId, builder);
		}
		
		// Only the first entry with the matching connection id is removed.
		for (var i = 0; i < builder.Count; ++i) {
			if (builder[i].ConnectionId != connectionId)
				continue;
			builder.RemoveAt(i);
			break;
		}
	}

	/// <summary>
	/// Reuses the pass's builder for the volume when there is one; otherwise it seeds one from the
	/// stored list, sized for one extra point, or starts an empty one with capacity 1.
	/// </summary>
	private void AddPointToList(
		in IncutPoint incutPoint,
		ProductInstanceId instanceWithVolumeId,
		Dictionary<ProductInstanceId, ConstantList<IncutPoint>.Builder> changedSurfaceIncutPoints) {
		if (!changedSurfaceIncutPoints.TryGetValue(instanceWithVolumeId, out var builder)) {
			if (_surfaceIncutPointsInProduct.TryGetSurfaceIncutPoints(instanceWithVolumeId, out var incutPoints)) {
				builder = ConstantList.CreateBuilder<IncutPoint>(incutPoints.Count + 1);
				builder.AddRangeReadOnly(incutPoints.AsPointsList());
			}
			else {
				builder = ConstantList.CreateBuilder<IncutPoint>(1);
			}
			changedSurfaceIncutPoints[instanceWithVolumeId] = builder;
		}
		builder.Add(incutPoint);
	}

	/// <summary>
	/// Same scan as the constructor loop, but it also skips points claimed earlier in the current
	/// pass and returns Empty rather than nothing.
	/// </summary>
	private SurfaceIncutPoints FindPointsOnSurfaceOfLinearVolume(
		LinearVolumeData volumeData,
		ReadOnlySet<ProductInstanceId> alreadyOnSurfacePointIds) {
		using var pickInstancesInBoundingBoxHandler = ListPool<ProductInstanceId>.Instance.GetHandler(out var pickedInstances);
		_connectionPoints.Traverse(
			volumeData.BoundingBox(),
			static (id, ctx) => ctx.Add(id),
			pickedInstances);
		ConstantList<IncutPoint>.Builder? incutPointsBuilder = null;
		foreach (var nearbyInstanceId in pickedInstances) {
			if (_surfaceIncutPointsInProduct.IsPointAlreadyOnSurface(nearbyInstanceId))
				continue;
			if (alreadyOnSurfacePointIds.Contains(nearbyInstanceId))
				continue;
			var nearbyInstanceData = _connectionPoints.GetData(nearbyInstanceId);
			if (!ContainsPointOnSurfaceDirectedInward(volumeData, nearbyInstanceData))
				continue;
			var builder = incutPointsBuilder ??= ConstantList.CreateBuilder<IncutPoint>(1);
			builder.Add(new (nearbyInstanceId, nearbyInstanceData.Position));
		}
		return incutPointsBuilder is not null
			? new SurfaceIncutPoints(incutPointsBuilder.Value.MoveToConstant())
			: SurfaceIncutPoints.Empty;
	}

	/// <summary>
	/// Queries volumes at the point's position and takes the first one in traversal order that
	/// passes the surface test.
	/// </summary>
	private bool TryFindTraceSegmentWithPointOnSurface(ConnectionPointData pointData, out ProductInstanceId instanceWithVolumeId) {
		using var pickInstancesInBoundingBoxHandler = ListPool<ProductInstanceId>.Instance.GetHandler(out var pickedInstances);
		_linearVolumes.Traverse(
			pointData.Position,
			static (id, ctx) => ctx.Add(id),
			pickedInstances);
		foreach (var linearVolumeId in pickedInstances) {
			if (!ContainsPointOnSurfaceDirectedInward(_linearVolumes.GetData(linearVolumeId), pointData))
				continue;
			instanceWithVolumeId = linearVolumeId;
			return true;
		}
		instanceWithVolumeId = default;
		return false;
	}
	
	/// <summary>
	/// Lazy iterator; it is enumerated when the index is constructed.
	/// </summary>
	private static IEnumerable<(ProductInstanceId id, LinearVolumeData data)>GetInstancesWithLinearVolume(
		IReadOnlyCollection<ProductInstanceId> allInstancesInProduct,
		ProductInstanceDescriptionProvider<IInstanceWithLinearVolume> linearVolumeProvider) {
		foreach (var allInstanceInProduct in allInstancesInProduct) {
			if (!linearVolumeProvider.TryGetDescription(allInstanceInProduct, out var withLinearVolume))
				continue;
			var volume = withLinearVolume.LinearVolume;
			if (!volume.IsSymmetrical())
				continue;
			yield return (allInstanceInProduct, CreateLinearVolumeData(withLinearVolume));
		}
	}
	
	private static IEnumerable<(ProductInstanceId id, ConnectionPointData data)>GetInstancesWithConnectionPoint(
		IReadOnlyCollection<ProductInstanceId> allInstancesInProduct,
		ProductInstanceDescriptionProvider<IGlobalInstanceWithConnectionDescription> connectionPointProvider) {
		foreach (var allInstanceInProduct in allInstancesInProduct) {
			if (!connectionPointProvider.TryGetDescription(allInstanceInProduct, out var withConnectionPoint))
				continue;
			yield return (allInstanceInProduct, CreateConnectionPointData(withConnectionPoint));
		}
	}

	/// <summary>
	/// The global transformation is cast to TransformationMatrixStruct so the trace parameters are
	/// built in global coordinates.
	/// </summary>
	private static LinearVolumeData CreateLinearVolumeData(IInstanceWithLinearVolume instanceWithLinearVolume) {
		var linearVolume = instanceWithLinearVolume.LinearVolume;
		var linearVolumeTransformationMatrix = (TransformationMatrixStruct)instanceWithLinearVolume.GlobalTransformation.Transformation;
		return new (TraceParameters.CreateFromLinearVolume(linearVolume, in linearVolumeTransformationMatrix));
	}
	
	/// <summary>
	/// Position is the translation of the global transformation and direction is its Z axis; the
	/// surface test checks that this direction points inward.
	/// </summary>
	private static ConnectionPointData CreateConnectionPointData(IGlobalInstanceWithConnectionDescription globalInstanceWithConnectionDescription) {
		var instanceGTransformation = globalInstanceWithConnectionDescription.GlobalTransformationMatrix.Transformation;
		return new (instanceGTransformation.Translation, instanceGTransformation.ZAxis);
	}
	
	private static bool ContainsPointOnSurfaceDirectedInward(LinearVolumeData linearVolumeData, ConnectionPointData connectionPointData)
		=> PositionOnTraceSurfaceHelper.ContainsPointOnSurfaceDirectedInward(linearVolumeData.Parameters, connectionPointData.Position, connectionPointData.Direction);
	
	/// <summary>
	/// Volumes are indexed by their transformed trace bounding box, while points use a zero-size
	/// box at their position.
	/// </summary>
	private sealed record LinearVolumeData(TraceParameters Parameters) : IBoundingBoxProvider {
		public BoundingBox3D BoundingBox() => Parameters.GetTransformedBoundingBox();
	} 
	private sealed record ConnectionPointData(Position3D Position, Vector3 Direction) : IBoundingBoxProvider {
		public BoundingBox3D BoundingBox() => new (Position, Position);
	} 
}
