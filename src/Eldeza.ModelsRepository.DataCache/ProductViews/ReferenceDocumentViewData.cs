/*
 * Stores the identity, category, product and filter data of a documentation entry that has no
 * drawing behind it, together with its position among documents. The constructor checks the
 * reference arguments before any state is set, and after that every member only reads stored
 * values or returns a constant.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataCache.ProductViews
{
    /// <summary>
    /// Documentation entry that is not backed by a drawing; its subtype is always
    /// ReferenceDocument.
    /// </summary>
    public sealed class ReferenceDocumentViewData : IReferenceDocumentViewData
    {
        public ReferenceDocumentViewData(
            IViewPath path,
            CategoryHierarchy categoryHierarchy,
            ProductId productId,
            IReadOnlyList<IViewDocumentFilter> filteringFamilies,
            int position)
        {
            // Every reference argument is required.
            Guard.ThrowIf.Argument.IsNull(path);
            Guard.ThrowIf.Argument.IsNull(categoryHierarchy);
            Guard.ThrowIf.Argument.IsNull(filteringFamilies);
            
            // Fields are set only after every guard has passed, so a rejected argument never
            // leaves a half-built object behind.
            Path = path;
            CategoryHierarchy = categoryHierarchy;
            ProductId = productId;
            FilteringFamilies = filteringFamilies;
            Position = position;
        }

        public IViewPath Path { get; }

        public CategoryHierarchy CategoryHierarchy { get; }

        public ProductId ProductId { get; }

        /// <summary>
        /// The list reference is kept as passed, not copied.
        /// </summary>
        public IReadOnlyList<IViewDocumentFilter> FilteringFamilies { get; }

        /// <summary>
        /// The constructor takes no subtype argument, unlike the documentation sheet view, so the
        /// value is fixed here.
        /// </summary>
        public DocumentationSubtype Subtype => DocumentationSubtype.ReferenceDocument;

        /// <summary>
        /// Position is stored as given, with no range check.
        /// </summary>
        public int Position { get; }
        
        /// <summary>
        /// Array.Empty returns a shared cached instance, so each read allocates nothing.
        /// </summary>
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => Array.Empty<IDataCacheEntry<object>>();
    }
}
