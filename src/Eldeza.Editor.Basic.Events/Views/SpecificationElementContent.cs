/*
 * Immutable per-element row of a specification. It holds the product instance id, manufacturer,
 * catalog chapter and description, project data, product information, a proportion and an optional
 * current system.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using ElementProportion = Eldeza.ModelsRepository.DataCache.ElementProportion;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class SpecificationElementContent
    {
        /// <summary>
        /// productManufacturer and productInformation are not null-checked; currentSystem is
        /// declared nullable and may be null.
        /// </summary>
        public SpecificationElementContent(ProductInstanceId id, IProductManufacturer productManufacturer, ISpecificationCatalog specificationCatalog,
            ISpecificationProject specificationProject, IProductInformation productInformation, ElementProportion proportion, ISystem? currentSystem)
        {
            // The guards run before any assignment, so the catalog is known to be non-null when it
            // is read below.
            Guard.ThrowIf.Argument.IsNull(proportion, nameof(proportion));
            Guard.ThrowIf.Argument.IsNull(specificationProject, nameof(specificationProject));
            Guard.ThrowIf.Argument.IsNull(specificationCatalog, nameof(specificationCatalog));

            Id = id;
            SpecificationProductManufacturer = productManufacturer;
            // Chapter and description are read from the catalog once, here; the catalog object
            // itself is not kept.
            SpecificationChapter = specificationCatalog.SpecificationChapter;
            SpecificationDescription = specificationCatalog.Description;
            SpecificationProject = specificationProject;
            ProductInformation = productInformation;
            Proportion = proportion;
            CurrentSystem = currentSystem;
        }

        public ProductInstanceId Id
        {
            get;
        }

        public IProductManufacturer SpecificationProductManufacturer
        {
            get;
        }

        public CustomEnumValue SpecificationChapter
        {
            get;
        }

        public string SpecificationDescription
        {
            get;
        }

        public ISpecificationProject SpecificationProject
        {
            get;
        }

        public IProductInformation ProductInformation
        {
            get;
        }

        public ElementProportion Proportion
        {
            get;
        }

        public ISystem? CurrentSystem
        {
            get;
        }
    }
}
