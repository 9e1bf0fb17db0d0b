/*
 * Declares updating the title of a CAD document.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentDocumentTitleModifier
{
  void UpdateDocumentTitle(
    CadDocumentCookie document);
}
