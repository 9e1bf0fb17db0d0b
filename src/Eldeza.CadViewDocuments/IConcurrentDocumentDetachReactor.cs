/*
 * Declares a callback invoked before the document for a database and view is detached.
 */
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentDocumentDetachReactor
{
  void DocumentWillBeDetached(
    CadEnvironment cadEnvironment,
    CadDatabaseCookie database,
    ViewId viewId);
}
