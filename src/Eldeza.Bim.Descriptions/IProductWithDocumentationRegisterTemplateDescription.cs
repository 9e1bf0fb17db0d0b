/*
 * Declares a product description that combines a Presence-wrapped documentation register template,
 * a directly held product name and a read-only list of table templates exposed as Roots.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithDocumentationRegisterTemplateDescription : IProductDescription
{
    Presence<IDocumentationRegisterTemplate> DocumentationRegisterTemplatePresence { get; }

    IProductName Name { get; }

    IReadOnlyList<ITableTemplate> Roots { get; }
}
