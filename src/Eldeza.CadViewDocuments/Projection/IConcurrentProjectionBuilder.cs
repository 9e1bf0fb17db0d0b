/*
 * Declares building projections with precision from graphic parts, keyed by instance id, with
 * cancellation.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.Projection;

namespace Eldeza.CadViewDocuments.Projection;

public interface IConcurrentProjectionBuilder
{
  ConstantDictionary<InstanceId, ProjectionWithPrecision> Build(ProjectionGraphicParts graphicParts, CancellationToken cancellationToken);
}
