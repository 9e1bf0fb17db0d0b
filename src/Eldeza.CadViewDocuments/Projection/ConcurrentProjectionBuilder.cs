/*
 * Builds hidden-line projections for groups of transformed meshes and maps the visible lines back
 * to the instances that own them. Each distinct mesh is transformed into world points and given a
 * sequential integer id. All converted meshes go into one Scene, which is projected along the
 * Z-plane view direction. The visible segments are grouped by mesh id, and the meshIdByKey map
 * links those ids back to each entity's TransformedMesh entries, keyed by instance id with its
 * precision. If cancellation is seen at any stage, the result is an empty dictionary. BuildScene
 * runs the same conversion without projecting.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using EldezaProjectionWithPrecision = Eldeza.Projection.ProjectionWithPrecision;
using ObsoleteGeometryProjectionMesh = Prisarix.Common.ValueObjects.Geometry.Projection.Mesh;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.Projection;
using System.Numerics;
using Vector3 = System.Numerics.Vector3;
namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Строитель обнаружения невидимых линий конкурентных проекций.
/// </summary>
[InstancePerMatchingLifetimeScope (typeof (IProjectLifetimeTag))]
internal sealed partial class ConcurrentProjectionBuilder : IConcurrentProjectionBuilder, IConcurrentSceneMeshConverter {
    private readonly IConcurrentHiddenLineRemovalProjector _hiddenLineRemovalProjector;

    /// <summary>
    /// Создаёт строитель проекционных мешей.
    /// </summary>
    /// <param name="hiddenLineRemovalProjector">Конкурентный построитель обнаружения невидимых линий.</param>
    public ConcurrentProjectionBuilder (IConcurrentHiddenLineRemovalProjector hiddenLineRemovalProjector) {
        Guard.ThrowIf.Argument.IsNull (hiddenLineRemovalProjector);
        _hiddenLineRemovalProjector = hiddenLineRemovalProjector;
    }

    /// <summary>
    /// Строит обнаружение невидимых линий для проекционных мешей и их преобразований.
    /// </summary>
    /// <param name="graphicParts">Данные проекционных фигур.</param>
    /// <param name="cancellationToken">Токен отменения.</param>
    public ConstantDictionary<InstanceId, EldezaProjectionWithPrecision> Build (
        ProjectionGraphicParts graphicParts,
        CancellationToken cancellationToken) {
        Guard.ThrowIf.Argument.IsNull (graphicParts);
        try {
            // The conversion returns false only when cancellation is observed. In that case no
            // projection is attempted.
            if (!TryConvertMeshes (graphicParts, cancellationToken, out ConvertedProjectionMeshes convertedMeshes))
                return ConstantDictionary<InstanceId, EldezaProjectionWithPrecision>.Empty;
            // One scene holding every converted mesh is projected in a single call.
            var projectionScene = new Scene (convertedMeshes.ProjectionMeshes.AsReadOnly ());
            ProjectionResult sceneProjection = _hiddenLineRemovalProjector.Project (
                projectionScene,
                ProjectionUtils.ZPlaneProjectionViewDirection,
                cancellationToken);
            // Walks the original per-entity grouping, not the deduplicated scene meshes, so every
            // entity gets an entry for each of its meshes.
            return ToWorldProjectionResult (
                sceneProjection,
                graphicParts.Meshes,
                convertedMeshes.MeshIdByKey,
                cancellationToken);
        } catch (OperationCanceledException) {
            return ConstantDictionary<InstanceId, EldezaProjectionWithPrecision>.Empty;
        }
    }

    /// <summary>
    /// Создаёт компоновочную сцену обнаружения невидимых линий для заранее сгруппированных мешей.
    /// </summary>
    /// <param name="graphicParts">Данные проекционных фигур.</param>
    public Scene BuildScene (ProjectionGraphicParts graphicParts) {
        Guard.ThrowIf.Argument.IsNull (graphicParts);
        if (!TryConvertMeshes (graphicParts, CancellationToken.None, out ConvertedProjectionMeshes convertedMeshes))
            return new Scene (ConstantList<ObsoleteGeometryProjectionMesh>.Empty.AsReadOnly ());
        return new Scene (convertedMeshes.ProjectionMeshes.AsReadOnly ());
    }

    private static ConstantDictionary<InstanceId, EldezaProjectionWithPrecision> ToWorldProjectionResult (
        ProjectionResult sceneProjection,
        ConstantList<ShellEntitiesInfo> shellEntitiesInfos,
        ConstantDictionary<TransformedMesh, int> meshIdByKey,
        CancellationToken cancellationToken) {
        // Segments are grouped once up front, so each mesh's lines can then be looked up by id.
        ConstantDictionary<int, ConstantList<Polyline3D>.Builder> projectionSegmentsByMeshId =
            GroupSceneProjectionByMeshId (sceneProjection, cancellationToken);
        var result = ConstantDictionary.CreateBuilder<InstanceId, EldezaProjectionWithPrecision> (shellEntitiesInfos.Count);
        foreach (ShellEntitiesInfo shellEntitiesInfo in shellEntitiesInfos) {
            ConstantDictionary<TransformedMesh, ConstantList<Polyline3D>>.Builder transformedMeshProjection =
                ConstantDictionary.CreateBuilder<TransformedMesh, ConstantList<Polyline3D>> (shellEntitiesInfo.Meshes.Count);
            foreach (TransformedMesh transformedMesh in shellEntitiesInfo.Meshes) {
                if (cancellationToken.IsCancellationRequested)
                    return ConstantDictionary<InstanceId, EldezaProjectionWithPrecision>.Empty;
                // The indexer cannot miss here. Every mesh in these entities was registered by
                // TryConvertMeshes from the same graphicParts.Meshes, and equal meshes share one
                // id.
                int meshId = meshIdByKey [transformedMesh];
                // A mesh with no visible segments, for example one that is fully hidden, gets an
                // empty polyline list instead of being left out.
                transformedMeshProjection [transformedMesh] = projectionSegmentsByMeshId.TryGetValue (meshId, out ConstantList<Polyline3D>.Builder segments)
                    ? segments.MoveToConstant ()
                    : ConstantList<Polyline3D>.Empty;
            }
            result.Add (shellEntitiesInfo.Id, new EldezaProjectionWithPrecision (transformedMeshProjection.MoveToConstant (), shellEntitiesInfo.Precision));
        }
        return result.MoveToConstant ();
    }
    private static bool TryConvertMeshes (
        ProjectionGraphicParts graphicParts,
        CancellationToken cancellationToken,
        out ConvertedProjectionMeshes convertedMeshes) {
        // Both builders are sized to the total mesh count. This is an upper bound, because
        // duplicate meshes add no entry.
        ConstantDictionary<TransformedMesh, int>.Builder meshIdByKey = ConstantDictionary.CreateBuilder<TransformedMesh, int> (graphicParts.TotalMeshCount);
        ConstantList<ObsoleteGeometryProjectionMesh>.Builder meshes = ConstantList.CreateBuilder<ObsoleteGeometryProjectionMesh> (graphicParts.TotalMeshCount);
        var nextMeshId = 0;
        foreach (ShellEntitiesInfo shellEntitiesInfo in graphicParts.Meshes) {
            foreach (TransformedMesh transformedMesh in shellEntitiesInfo.Meshes) {
                if (cancellationToken.IsCancellationRequested) {
                    // On cancellation, out is set to Empty and false is returned, so callers never
                    // see a partial conversion.
                    convertedMeshes = ConvertedProjectionMeshes.Empty;
                    return false;
                }
                // TryAdd deduplicates equal meshes. For meshes A, B, A, the ids are A=0 and B=1,
                // the scene holds two meshes, and nextMeshId ends at 2, because it advances only
                // for new meshes.
                if (!meshIdByKey.TryAdd (transformedMesh, nextMeshId))
                    continue;
                ReadOnlyList<Position3D> originalModelPoints = transformedMesh.Vertices.ToReadOnly ();
                TransformationMatrixStruct transformationMatrix = transformedMesh.TransformationMatrix;
                // The mesh vertices are multiplied by the mesh's own transformation matrix, which
                // turns model coordinates into world-space points for the shared scene.
                ReadOnlyList<Vector3> worldExpandedModelPoints1 = ApplyTransformationMatrix (originalModelPoints, in transformationMatrix);
                // The scene mesh is tagged with nextMeshId, the same value stored in meshIdByKey.
                // GroupSceneProjectionByMeshId later groups segments by their MeshId against these
                // keys.
                meshes.Add (new ObsoleteGeometryProjectionMesh (worldExpandedModelPoints1.AsReadOnly (), transformedMesh.Indices, nextMeshId));
                nextMeshId++;
            }
        }
        convertedMeshes = new ConvertedProjectionMeshes (meshes.MoveToConstant (), meshIdByKey.MoveToConstant ());
        return true;
    }
    private static ConstantDictionary<int,ConstantList<Polyline3D>.Builder> GroupSceneProjectionByMeshId (
        ProjectionResult sceneProjection,
        CancellationToken cancellationToken) {
        var projectionSegmentsByMeshId = ConstantDictionary.CreateBuilder<int, ConstantList<Polyline3D>.Builder> (0);
        // Only visible segments are used, so hidden lines never reach the result.
        foreach (Segment segment in sceneProjection.VisibleSegments.ToReadOnly ()) {
            if (cancellationToken.IsCancellationRequested)
                return ConstantDictionary<int, ConstantList<Polyline3D>.Builder>.Empty;
            // The first segment of a mesh creates that mesh's list, and later segments append to
            // it.
            ConstantList<Polyline3D>.Builder segments = projectionSegmentsByMeshId.GetOrAdd (segment.MeshId, () => ConstantList.CreateBuilder<Polyline3D> (0));
            // Each segment becomes a flattened Polyline3D.
            segments.Add (ProjectionUtils.ToFlattenPolyline3D (in segment));
        }
        return projectionSegmentsByMeshId.MoveToConstant ();
    }
    /// <summary>
    /// Pairs the scene meshes with the key-to-id map that the projection result is read back
    /// through. Empty stands for a conversion stopped by cancellation.
    /// </summary>
    private sealed record ConvertedProjectionMeshes (
        ConstantList<ObsoleteGeometryProjectionMesh> ProjectionMeshes,
        ConstantDictionary<TransformedMesh,int> MeshIdByKey) {
        public static readonly ConvertedProjectionMeshes Empty = new ConvertedProjectionMeshes (
            ConstantList<ObsoleteGeometryProjectionMesh>.Empty,
            ConstantDictionary<TransformedMesh, int>.Empty);
    }
}
