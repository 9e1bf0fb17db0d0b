/*
 * Declares releasing every held in-memory view database.
 */
using Eldeza.CadPlatform;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentInMemoryViewDatabaseReleaser
{
  void ReleaseAllHeldDatabases(
    CadEnvironment cadEnvironment);
}
