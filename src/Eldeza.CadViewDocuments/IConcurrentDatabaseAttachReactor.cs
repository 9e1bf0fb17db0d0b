/*
 * Declares a callback for a CAD database that is attached to a view document reference.
 */
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentDatabaseAttachReactor
{
  void DatabaseAttached(
    CadEnvironment cadEnvironment,
    CadDatabaseCookie database,
    DwgViewDocumentReference documentReference);
}
