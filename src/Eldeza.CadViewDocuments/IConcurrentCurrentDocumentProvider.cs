/*
 * Declares lookups of the current document's view id; one of them also takes a database id to
 * match.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentCurrentDocumentProvider
{
  bool TryGetCurrentDocument(out ViewId viewId);

  bool TryGetCurrentDocumentIfSameId(
    CadDatabaseId databaseId,
    out ViewId viewId);
}
