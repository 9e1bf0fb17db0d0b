/*
 * Declares creating a projection coordinator for a view id.
 */
using Eldeza.Projection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Projection;

internal interface IConcurrentProjectionCoordinatorCreator
{
  IConcurrentProjectionCoordinator Create(ViewId viewId);
}
