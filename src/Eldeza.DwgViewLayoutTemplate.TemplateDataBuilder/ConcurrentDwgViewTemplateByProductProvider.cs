/*
 * Builds a ViewDesignTemplate from a template product by gathering its predefined matcher and
 * filter facades and the named graphical layouts of its nested instances, then passing them to a
 * DwgViewTemplateDataBuilder. One instance is shared within each project lifetime scope, and it
 * keeps no state of its own.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentDwgViewTemplateByProductProvider : IConcurrentDwgViewTemplateByProductProvider
    {
        public ViewDesignTemplate GetViewTemplate(IReadOnlyProduct templateProduct)
        {
            ThrowIf.Argument.IsNull(templateProduct, nameof(templateProduct));

            // A new builder is made on each call, so separate calls share no builder state. Build
            // requires the product's IProductName facade and throws if it is absent.
            return new DwgViewTemplateDataBuilder()
                .WithGraphicalLayouts(SelectNamedGraphicalLayouts(templateProduct))
                .WithGraphicalLayoutMatchers(templateProduct.GetPredefinedFacades<IDwgViewTemplateGraphicalLayoutMatcher>())
                .WithInstanceFilters(templateProduct.GetPredefinedFacades<IDwgViewTemplateInstanceFilter>())
                .WithFamilyFilters(templateProduct.GetPredefinedFacades<IDwgViewTemplateFamilyFilter>())
                .WithPropertyFilters(templateProduct.GetPredefinedFacades<IDwgViewTemplatePropertyFilter>())
                .WithFiltersByReferencedObject(templateProduct.GetPredefinedFacades<IDwgViewTemplateFilterByReferencedObject>())
                .Build(templateProduct.Id, templateProduct.GetPredefinedFacadeOrThrow<ModelsRepository.BasicData.IProductName>().Name);
        }

        /// <summary>
        /// Keeps only nested instances carrying a graphical layout family, pairing each instance's
        /// name with its first layout facade; an unnamed instance throws.
        /// </summary>
        private static IEnumerable<NamedViewTemplateGraphicalLayout> SelectNamedGraphicalLayouts(IReadOnlyProduct template)
        {
            return template.NestedInstances
                    .Where(i => i.ContainsPredefinedFamilies<IDwgViewTemplateGraphicalLayout>())
                    .Select(i => new NamedViewTemplateGraphicalLayout(i.GetPredefinedFacadeOrThrow<ModelsRepository.BasicData.IProductName>().Name, i.GetPredefinedFacades<IDwgViewTemplateGraphicalLayout>().First()));
        }
    }
}
