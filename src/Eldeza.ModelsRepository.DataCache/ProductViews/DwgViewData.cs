/*
 * Abstract base for views drawn from a DWG. It stores the path, category hierarchy, product id and
 * document filters, and it reads the scales and file name from a required DWG parameter object
 * each time they are requested. Derived classes add their own parameter objects on top of this. It
 * reports no inner cache entries.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    public abstract class DwgViewData : IDwgViewData
    {
        private readonly IDwgViewParameters _dwgViewParameters;

        protected DwgViewData(
            IViewPath path,
            CategoryHierarchy categoryHierarchy,
            ProductId productId,
            IReadOnlyList<IViewDocumentFilter> filteringFamilies,
            IDwgViewParameters? viewParameters)
        {
            Guard.ThrowIf.Argument.IsNull(path);
            Guard.ThrowIf.Argument.IsNull(categoryHierarchy);
            Guard.ThrowIf.Argument.IsNull(filteringFamilies);
            Guard.ThrowIf.Argument.IsNull(viewParameters);

            Path = path;
            CategoryHierarchy = categoryHierarchy;
            // productId is the only argument stored without a guard.
            ProductId = productId;
            FilteringFamilies = filteringFamilies;
            _dwgViewParameters = viewParameters;
        }

        public IViewPath Path { get; }

        public CategoryHierarchy CategoryHierarchy { get; }

        public ProductId ProductId { get; }

        public IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }

        /// <summary>
        /// ViewScale is converted on every read rather than once in the constructor, so any failure
        /// of the conversion surfaces when DwgScale is read, not when the object is built.
        /// </summary>
        public PositiveScalar DwgScale => ValueObjectsAccess.PositiveScalar.CreateOrThrow(_dwgViewParameters.ViewScale);

        public string DwgFileName => _dwgViewParameters.DwgFileName;

        /// <summary>
        /// DocumentScale is already a PositiveScalar, so it is passed through without conversion.
        /// </summary>
        public PositiveScalar DocumentScale => _dwgViewParameters.DocumentScale;

        /// <summary>
        /// Returns the shared empty array, so reading this allocates nothing.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Array.Empty<IDataCacheEntry<object>>();
    }
}
