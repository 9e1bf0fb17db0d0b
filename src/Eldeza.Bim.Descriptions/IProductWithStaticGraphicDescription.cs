/*
 * Product shape of a product with static graphics: its name, not nullable here, and the presences
 * of its static graphic meshes.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithStaticGraphicDescription : IProductDescription
{
    IProductName Name { get; }

    IReadOnlyList<Presence<IStaticGraphicBase>> Meshes { get; }
}
