/*
 * Extends the read-only container with adding a document for a database and view, which returns
 * its reference, and with removing one by database id.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentDwgViewDocumentContainer : IConcurrentReadOnlyDwgViewDocumentContainer
{
  bool TryAddViewDocument(
    CadDatabaseId databaseId,
    ViewId viewId,
    out DwgViewDocumentReference documentReference);

  bool TryRemoveDocument(CadDatabaseId databaseId);
}
