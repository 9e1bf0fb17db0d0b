/*
 * View data for space DWG views. It extends DwgViewData with required space parameters and
 * optional isometric parameters, and each property reads through to one of them at call time.
 * Projection display, leader lengths and highlighting mode come from the space parameters.
 * Auxiliary-graphics hiding and the projection matrix come from the isometric parameters, with a
 * fallback when those parameters are absent.
 */
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public class SpaceDwgViewData : DwgViewData, ISpaceDwgViewData
    {
        private readonly ISpaceDwgViewParameters _spaceDwgViewParameters;
        private readonly IIsometricDwgViewParameters? _isometricDwgViewParameters;

        public SpaceDwgViewData(
            IViewPath path,
            CategoryHierarchy categoryHierarchy,
            ProductId productId,
            IReadOnlyList<IViewDocumentFilter> filteringFamilies,
            IDwgViewParameters? dwgViewParameters,
            ISpaceDwgViewParameters? spaceDwgViewParameters,
            IIsometricDwgViewParameters? isometricDwgViewParameters)
            : base(
                path,
                categoryHierarchy,
                productId,
                filteringFamilies,
                dwgViewParameters)
        {
            // The base constructor has already rejected nulls in the first four of these, so
            // spaceDwgViewParameters is the only check that adds anything here.
            Guard.ThrowIf.Argument.IsNull(path);
            Guard.ThrowIf.Argument.IsNull(categoryHierarchy);
            Guard.ThrowIf.Argument.IsNull(filteringFamilies);
            Guard.ThrowIf.Argument.IsNull(dwgViewParameters);
            Guard.ThrowIf.Argument.IsNull(spaceDwgViewParameters);
            
            _spaceDwgViewParameters = spaceDwgViewParameters;
            // Isometric parameters may be null, and the properties that read them then fall back
            // instead of throwing.
            _isometricDwgViewParameters = isometricDwgViewParameters;
        }
                
        public bool ShowProjection => _spaceDwgViewParameters.ShowProjection;
        
        /// <summary>
        /// Evaluates to false when there are no isometric parameters.
        /// </summary>
        public bool HideAuxiliaryGraphics => _isometricDwgViewParameters?.HideAuxiliaryGraphics ?? false;

        /// <summary>
        /// Null when there are no isometric parameters or when they carry no matrix.
        /// GetProjectionTransformationMatrix then substitutes the identity matrix.
        /// </summary>
        public ProjectionTransformationMatrix? ProjectionTransformationMatrix => _isometricDwgViewParameters?.ProjectionTransformationMatrix;

        public Length LeaderArrowLength => _spaceDwgViewParameters.LeaderArrowLength;

        public Length LeaderExtensionLineElementLength => _spaceDwgViewParameters.LeaderExtensionLineElementLength;

        public ElementHighlightingMode HighlightingMode => _spaceDwgViewParameters.ElementHighlightingMode;
    }
}
