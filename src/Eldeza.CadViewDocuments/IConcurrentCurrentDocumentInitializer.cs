/*
 * Declares initializing the current document from a database id.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentCurrentDocumentInitializer
{
  void InitializeCurrentDocument(
    CadDatabaseId id);
}
