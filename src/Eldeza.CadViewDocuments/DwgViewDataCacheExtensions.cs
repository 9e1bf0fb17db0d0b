/*
 * Reads a view's document scale from the DWG view data cache, returning whatever the data's own
 * GetDocumentScaleOrDefault yields.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using System.Diagnostics.Contracts;

namespace Eldeza.CadViewDocuments;

internal static class DwgViewDataCacheExtensions
{
    public static PositiveScalar GetDocumentScaleOrDefault(
        this IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache, ViewId viewId)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataCache);
        Contract.EndContractBlock();

        // A missing cache entry or missing data yields null. Null is not checked here, so the
        // called extension decides the result in that case.
        IDwgViewData? data = dwgViewDataCache.GetCacheEntryOrNull(viewId.AsUntyped())?.GetData();

        return data.GetDocumentScaleOrDefault();
    }
}
