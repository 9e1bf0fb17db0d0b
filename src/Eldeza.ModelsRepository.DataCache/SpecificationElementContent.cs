/*
 * Flattens one specification element's catalog, project, manufacturer and product information into
 * read-only properties. It keeps the proportion as a live cache entry read on every access, and
 * that entry is the one inner cache entry it reports.
 */
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.Specification;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class SpecificationElementContent : ISpecificationElementContent, IDataWithInnerEntries
    {
        /// <summary>
        /// Kept as the entry, not its data, so Proportion reflects whatever the entry currently
        /// holds.
        /// </summary>
        private readonly IDataCacheEntry<ElementProportion> _elementProportion;

        public SpecificationElementContent(
            IProductManufacturer productManufacturer,
            ISpecificationCatalog specificationCatalog,
            ISpecificationProject specificationProject,
            IProductInformation productInformation,
            IDataCacheEntry<ElementProportion> proportion)
        {
            // productManufacturer and productInformation are not checked and may be stored as
            // null.
            ThrowIf.Argument.IsNull(proportion, nameof(proportion));
            ThrowIf.Argument.IsNull(specificationProject, nameof(specificationProject));
            ThrowIf.Argument.IsNull(specificationCatalog, nameof(specificationCatalog));

            _elementProportion = proportion;
            SpecificationProductManufacturer = productManufacturer;
            // Only the chapter and description are copied out of the catalog; the catalog object
            // itself is not kept.
            SpecificationChapter = specificationCatalog.SpecificationChapter;
            SpecificationDescription = specificationCatalog.Description;
            SpecificationProject = specificationProject;
            ProductInformation = productInformation;
        }

        public IProductManufacturer SpecificationProductManufacturer { get; }
        public CustomEnumValue SpecificationChapter { get; }
        public string? SpecificationDescription { get; }

        public ISpecificationProject SpecificationProject { get; }

        public IProductInformation ProductInformation { get; }

        /// <summary>
        /// If the entry yields no data, the element counts as a whole element.
        /// </summary>
        public ElementProportion Proportion => _elementProportion.GetData() ?? ElementProportion.WholeElement;

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            // The proportion is the only cached dependency; the other properties are fixed at
            // construction.
            get { yield return _elementProportion; }
        }
    }
}
