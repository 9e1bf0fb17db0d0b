/*
 * Declares a product description interface that bundles a DWG view template with a product name
 * and five read-only lists: layout matchers, plus filters by instance, family, property and
 * referenced object.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
	[ProductDescription]
    public interface IDwgViewTemplateProductDescription : IProductDescription
    {
        IDwgViewTemplate                              Template         { get; }
        IProductName                                  Name             { get; }
        /// <summary>
        /// Each list is an IReadOnlyList, so callers can read entries in order and by index but
        /// cannot change them through this interface.
        /// </summary>
        IReadOnlyList<IDwgViewTemplateGraphicalLayoutMatcher> LayoutMatchers   { get; }
        IReadOnlyList<IDwgViewTemplateInstanceFilter>         InstanceFilters  { get; }
        IReadOnlyList<IDwgViewTemplateFamilyFilter>           FamilyFilters    { get; }
        IReadOnlyList<IDwgViewTemplatePropertyFilter>         PropertyFilters  { get; }
        IReadOnlyList<IDwgViewTemplateFilterByReferencedObject> FiltersByReferencedObject { get; }
    }
}
