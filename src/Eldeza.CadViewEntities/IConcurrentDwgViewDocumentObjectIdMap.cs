/*
 * Adds writes to the read-only map: TryAdd links an ObjectId to a representation and reports
 * success; Remove drops by ObjectId.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IConcurrentDwgViewDocumentObjectIdMap : IConcurrentReadOnlyDwgViewDocumentObjectIdMap
{
    bool TryAdd(ObjectId objectId, IViewRepresentation viewRepresentation);

    void Remove(ObjectId objectId);
}
