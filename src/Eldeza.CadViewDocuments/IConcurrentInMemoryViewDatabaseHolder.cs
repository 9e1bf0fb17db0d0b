/*
 * Declares holding in-memory view databases: holding and releasing views by id, dropping views
 * that are not held, and handling user documents created before attach or destroyed after detach.
 */
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentInMemoryViewDatabaseHolder
{
  void HoldViewOpen(ViewId viewId);

  void ReleaseView(ViewId viewId);

  void DropUnheldViews();

  void HandleUserDocumentCreatedBeforeAttach(
    CadEnvironment cadEnvironment,
    CadDocumentCookie document);

  void HandleUserDocumentDestroyedAfterDetach(
    CadEnvironment cadEnvironment,
    string fileName);
}
