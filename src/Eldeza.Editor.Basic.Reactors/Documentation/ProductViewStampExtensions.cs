/*
 * Adds a stamp family with fixed default settings to a sheet view, then sets its numbering
 * formulas from a documentation set. All three arguments are checked for null before the sheet is
 * changed.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.Documentation;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    internal static class ProductViewStampExtensions
    {
        public static void AddDefaultStamp(this IProductView sheet, IProduct documentationSet, TransformationMatrix transformation)
        {
            Guard.ThrowIf.Argument.IsNull(sheet, nameof(sheet));
            Guard.ThrowIf.Argument.IsNull(documentationSet, nameof(documentationSet));
            Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));
            
            // The chain sets an A4 frame, title block form 5, inventory and page-numbering stamps
            // present, zero approval stamps, and the given transformation; its result is kept as
            // stampFacade.
            var stampFacade = sheet.AddPredefinedFamily<IStamp>().EditableFacade()
                .SetProperty(s => s.FrameFormat, StampFrameFormat.A4)
                .SetProperty(s => s.TitleBlockForm, StampTitleBlockForm.Form5)
                .SetProperty(s => s.InventoryStamp, InventoryStampPresence.Present)
                .SetProperty(s => s.ApprovalStamp, ApprovalStampCount.Zero)
                .SetProperty(s => s.PageNumberingStamp, PageNumberingStampPresence.Present)
                .SetProperty(s => s.Transformation, transformation);
            
            // Numbering formulas are set after the stamp has been added and configured, using the
            // given documentation set.
            stampFacade.SetNumberingFormulas(documentationSet);
        }
    }
}
