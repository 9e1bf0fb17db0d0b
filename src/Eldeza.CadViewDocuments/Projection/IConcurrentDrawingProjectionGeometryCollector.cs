/*
 * Declares collecting projection graphic parts for chosen instances of a view, with cancellation.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Projection;

public interface IConcurrentDrawingProjectionGeometryCollector
{
  ProjectionGraphicParts CollectGeometry(ViewId viewId, IEnumerable<InstanceId> representationIds, CancellationToken cancellationToken);
}
