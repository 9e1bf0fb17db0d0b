/*
 * Declares a callback invoked before a CAD database is detached from a view.
 */
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentDatabaseDetachReactor
{
  void DatabaseWillBeDetached(
    CadEnvironment cadEnvironment,
    CadDatabaseCookie database,
    ViewId viewId);
}
