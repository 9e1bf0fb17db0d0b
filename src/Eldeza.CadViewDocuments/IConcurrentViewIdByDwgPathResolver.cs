/*
 * Declares resolving a DWG file name to its view id and DWG view data; the view data may be null
 * on false.
 */
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentViewIdByDwgPathResolver
{
  bool TryResolve(
    string fileName,
    out ViewId viewId,
    [MaybeNullWhen(false)] out IDwgViewData dwgViewData
  );
}
