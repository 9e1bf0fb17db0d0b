/*
 * Declares a product description whose only member lists the presences of a product's table
 * templates.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Product shape with the presences of its table templates.
/// </summary>
[ProductDescription]
public interface IProductWithTableTemplatePresenceDescription : IProductDescription
{
    /// <summary>
    /// Each entry is a Presence, unlike the plain Roots list in
    /// IProductWithTableTemplateDescription; the list may hold any number of templates.
    /// </summary>
    IReadOnlyList<Presence<ITableTemplate>> TableTemplates { get; }
}
