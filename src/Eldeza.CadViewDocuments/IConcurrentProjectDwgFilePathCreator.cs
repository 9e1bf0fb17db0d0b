/*
 * Declares building the file path of a view's DWG document.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentProjectDwgFilePathCreator
{
  string GetDwgDocumentFilePath(ViewId viewId, string dwgFileName);
}
