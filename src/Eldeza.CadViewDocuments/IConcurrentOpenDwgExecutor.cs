/*
 * Declares ways to reach the DWG for a view descriptor through a document manager. One method
 * activates, opens or creates it, and a try variant also returns the document cookie. A third gets
 * a document that is already active or opened. In both try methods, the out cookie may be null
 * when they return false.
 */
using Eldeza.ModelsRepository.BasicData;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentOpenDwgExecutor
{
  void ActivateOrOpenOrCreateDwg(
    DocManager docManager,
    ViewDwgDocumentDescriptor viewDwgDocumentDescriptor
  );

  bool TryActivateOrOpenOrCreateDwg(
    DocManager docManager,
    ViewDwgDocumentDescriptor viewDwgDocumentDescriptor,
    [MaybeNullWhen(false)] out CadDocumentCookie document
  );

  bool TryGetActiveOrOpenedDocument(
    DocManager docManager,
    ViewDwgDocumentDescriptor viewDwgDocumentDescriptor,
    [MaybeNullWhen(false)] out CadDocumentCookie cadDocumentCookie);
}
