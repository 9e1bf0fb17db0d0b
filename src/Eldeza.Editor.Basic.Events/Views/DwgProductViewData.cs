/*
 * Immutable pair of a view id and a DWG file name, used as the result of adding a DWG view and,
 * wrapped, of building a projection.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class DwgProductViewData
    {
        public DwgProductViewData(ViewId viewId, string dwgFileName)
        {
            // Only null is rejected; the file name's content is not checked.
            Guard.ThrowIf.Argument.IsNull(dwgFileName, nameof(dwgFileName));

            ViewId = viewId;
            DwgFileName = dwgFileName;
        }

        public ViewId ViewId
        {
            get;
        }

        public string DwgFileName
        {
            get;
        }
    }
}
