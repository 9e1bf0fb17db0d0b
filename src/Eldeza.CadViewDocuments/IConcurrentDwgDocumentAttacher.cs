/*
 * Declares how view documents get attached: to opened DWGs for a list of view ids, to a single
 * database or document for one view, and again after a document is given a new name.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentDwgDocumentAttacher
{
  void AttachOpenedDwgs(IReadOnlyList<ViewId> viewsIds);

  void AttachToDatabaseOrThrow(
    Eldeza.CadPlatform.CadEnvironment cadEnvironment,
    CadDatabaseCookie database,
    ViewId viewId);

  void AttachToDocumentOrThrow(
    Eldeza.CadPlatform.CadEnvironment cadEnvironment,
    CadDocumentCookie document,
    ViewId viewId);

  void ReattachToViewForRenamedDocument(
    Eldeza.CadPlatform.CadEnvironment cadEnvironment,
    CadDocumentCookie document,
    string newName);
}
