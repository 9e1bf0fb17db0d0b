/*
 * Declares a product description that combines a Presence-wrapped stamp template, a product name
 * and a read-only list of table templates exposed as Roots.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.BasicData;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithStampTemplateDescription : IProductDescription
{
    Presence<IStampTemplate> StampTemplatePresence { get; }

    IProductName Name { get; }

    IReadOnlyList<ITableTemplate> Roots { get; }
}
