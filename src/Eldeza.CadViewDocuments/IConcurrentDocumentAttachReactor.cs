/*
 * Declares a callback for a CAD document that is attached to a view document reference.
 */
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentDocumentAttachReactor {
  void DocumentAttached(
    CadEnvironment cadEnvironment,
    CadDocumentCookie document,
    DwgViewDocumentReference documentReference);
}
