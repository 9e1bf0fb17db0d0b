/*
 * Null-tolerant helpers that read the DWG and document scales from view data and fall back to the
 * default view parameters when no view data is present.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using DefaultViewParameters = Eldeza.ModelsRepository.DefaultFamilyParameters.DefaultViewParameters;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public static class DwgViewDataExtensions
    {
        public static PositiveScalar GetDwgScaleOrDefault(this IDwgViewData? data)
        {
            // The default is used only when data is null. A non-null view still performs its own
            // scale conversion.
            return data != null ? data.DwgScale : DefaultViewParameters.DwgScale;
        }
        
        public static PositiveScalar GetDocumentScaleOrDefault(this IDwgViewData? data)
        {
            return data != null ? data.DocumentScale : DefaultViewParameters.DocumentScale;
        }
    }
}
