/*
 * A projection provider that stores nothing. Its lookups give an empty projection or report no
 * isolated projection, and its update, set and remove calls are ignored. It is used through the
 * single Instance.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;

using Prisarix.Common.ValueObjects.Common;


namespace Eldeza.CadViewEntities;

internal sealed class NoOpDrawingProjectionProvider : IConcurrentDrawingProjectionProvider
{
    public static readonly NoOpDrawingProjectionProvider Instance = new NoOpDrawingProjectionProvider();

    private NoOpDrawingProjectionProvider()
    { }

    public ProjectionWithPrecision? GetTopInstanceProjectionWithPrecision(ViewId viewId, InstanceId representationId)
    {
        // Returns Empty rather than null, so callers get a non-null result although the return
        // type allows null.
        return ProjectionWithPrecision.Empty;
    }

    public void RemoveProjections(ViewId viewId)
    { }

    public void RemoveProjections(ViewId viewId, ReadOnlyList<InstanceId> idsToRemove)
    { }

    public void UpdateProjection(ViewId viewId, ReadOnlyDictionary<InstanceId, ProjectionWithPrecision> projectionsByInstance)
    { }

    public bool TryGetIsolatedProjection(ViewId viewId, TransformedMesh transformedMesh, out ConstantList<Polyline3D> projection)
    {
        // The projection is default and the call reports false, so callers must not read the
        // projection.
        projection = default;
        return false;
    }

    /// <summary>
    /// The projection is discarded, so a later TryGetIsolatedProjection still fails.
    /// </summary>
    public void SetIsolatedProjection(ViewId viewId, TransformedMesh transformedMesh, ConstantList<Polyline3D> projection)
    { }
}
