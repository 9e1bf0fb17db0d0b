/*
 * Extends the space DWG view data with a documentation subtype and an integer position, and passes
 * every view argument through to the base constructor. Path, category hierarchy, filters, DWG
 * parameters and space parameters must be non-null. Isometric parameters may be null, as in the
 * base class.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public sealed class DocumentationSheetViewData : SpaceDwgViewData, IDocumentationSetViewData
    {
        public DocumentationSheetViewData(
            IViewPath path,
            CategoryHierarchy categoryHierarchy,
            ProductId productId,
            IReadOnlyList<IViewDocumentFilter> filteringFamilies,
            IDwgViewParameters? dwgViewParameters,
            ISpaceDwgViewParameters? spaceDwgViewParameters,
            IIsometricDwgViewParameters? isometricDwgViewParameters,
            DocumentationSubtype subtype,
            int position)
            : base(
                path,
                categoryHierarchy,
                productId,
                filteringFamilies,
                dwgViewParameters,
                spaceDwgViewParameters,
                isometricDwgViewParameters)
        {
            // The base constructors run before these checks and already reject the same null
            // arguments, so a null reaches no further than there.
            Guard.ThrowIf.Argument.IsNull(path);
            Guard.ThrowIf.Argument.IsNull(categoryHierarchy);
            Guard.ThrowIf.Argument.IsNull(filteringFamilies);
            Guard.ThrowIf.Argument.IsNull(dwgViewParameters);
            Guard.ThrowIf.Argument.IsNull(spaceDwgViewParameters);
            
            Subtype = subtype;
            Position = position;
        }

        public DocumentationSubtype Subtype { get; }

        /// <summary>
        /// The value is stored as given with no range check, so zero and negative positions are
        /// accepted.
        /// </summary>
        public int Position { get; }
    }
}
