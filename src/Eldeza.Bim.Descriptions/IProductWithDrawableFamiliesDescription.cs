/*
 * Declares a product description holding a read-only list of Presence-wrapped drawables and a
 * documentation set presence, which is declared nullable and so may be null.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using System.Collections.Generic;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithDrawableFamiliesDescription : IProductDescription
{
    IReadOnlyList<Presence<IDrawable>> DrawableFamilies { get; }

    Presence<IDocumentationSet>? DocumentationSetPresence { get; }
}
