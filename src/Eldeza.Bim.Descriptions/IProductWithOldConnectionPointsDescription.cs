/*
 * Declares a product description that pairs a product name with a read-only list of
 * Presence-wrapped space connections.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using System.Collections.Generic;

using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IProductWithOldConnectionPointsDescription : IProductDescription
{
    IProductName Name { get; }

    IReadOnlyList<Presence<ISpaceConnection>> Connections { get; }
}
