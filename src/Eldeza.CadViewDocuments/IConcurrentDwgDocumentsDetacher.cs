/*
 * Declares detaching view documents, either for one database or for all attached documents.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentDwgDocumentsDetacher
{
  void Detach(
    CadEnvironment cadEnvironment,
    CadDatabaseCookie database);

  void DetachAllAttachedDocuments(
    CadEnvironment cadEnvironment);
}
