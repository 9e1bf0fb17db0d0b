/*
 * Declares read-only lookups over view documents: a document reference by view id or by database
 * id, the view id for a database, a containment check, and the list of view ids.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentReadOnlyDwgViewDocumentContainer
{
  bool TryGetDocument(ViewId viewId, out DwgViewDocumentReference documentReference);

  bool TryGetDocument(CadDatabaseId databaseId, out DwgViewDocumentReference documentReference);

  bool TryGetViewId(CadDatabaseId databaseId, out ViewId viewId);

  bool ContainsDocument(ViewId viewId);

  ConstantList<ViewId> GetDocumentIds();
}
