/*
 * Declares a contract for scheduling the restore of an erased layer object within a view.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadLayers.Reactors;

internal interface IConcurrentErasedLayerRestorer
{
    void ScheduleRestore(ViewId viewId, ObjectId deletedLayerObjectId);
}
