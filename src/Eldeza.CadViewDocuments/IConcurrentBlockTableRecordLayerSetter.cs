/*
 * Declares setting the layer of a main block table record's entities through an open-object
 * service.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentBlockTableRecordLayerSetter
{
  void SetEntitiesLayer(
    ObjectId layerId, ObjectId mainBlockTableRecordId, OpenCadObjectService openCadObjectService
  );
}
