/*
 * Declares a try-open of a view's DWG file into a temporary database through a document manager;
 * the out database may be null on false.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentProjectViewDwgOpener
{
  bool TryOpenDatabase(
    DocManager docManager,
    ViewId viewId,
    string dwgFileName,
    [MaybeNullWhen(false)] out TemporaryDatabase temporaryDatabase);
}
